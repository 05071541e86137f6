/// <summary>
/// Walks through a signed-in user's shopping on the main shop: browsing a category, the cart,
/// buying with and without enough credit, and putting a product on sale and editing it. Most tests
/// make fresh users through NewUser so that credits start at known values; the products they buy
/// and the categories Books and Games are seeded.
/// </summary>
public class UserPagesTests
{
    [Fact]
    public async Task BrowsingACategoryListsItsProductsOnSale()
    {
        var user = new Browser();
        await user.SignIn("sara", "sara123");
        Assert.Contains("SQL Basics", user.Text);
        // Posting DropDownList1's name as __EVENTTARGET with the value 2 imitates the postback
        // that a change of that list fires.
        await user.Post(("__EVENTTARGET", user.Names("DropDownList1")[0]), (user.Names("DropDownList1")[0], "2"));
        Assert.Contains("Puzzle", user.Text);
        Assert.DoesNotContain("SQL Basics", user.Text);
        Assert.Contains("AddToCart.aspx?productid=4", user.Page);
    }

    [Fact]
    public async Task AddedProductShowsInTheCart()
    {
        var (user, _) = await Browser.NewUser(0);
        await user.Get("AddToCart.aspx?productid=3");
        await user.Click("Add to cart");
        Assert.Equal("/cart.aspx", user.Url.AbsolutePath);
        Assert.Contains("SQL Basics", user.Text);
    }

    [Fact]
    public async Task BuyingMovesThePriceAndRecordsTheSale()
    {
        var (seller, sellerName) = await Browser.NewUser(10);
        await seller.PutOnSale("Lamp", "40");
        await seller.Get("MyAvailableProds.aspx");
        // MyAvailableProds lists products as "id: category, name", so the new product's id is read
        // from there.
        var id = System.Text.RegularExpressions.Regex.Match(seller.Page, @"(\d+): Books, Lamp").Groups[1].Value;
        var (buyer, buyerName) = await Browser.NewUser(100);
        await buyer.Get("AddToCart.aspx?productid=" + id);
        await buyer.Click("Add to cart");
        await buyer.Click("buy", "Lamp");
        // The buyer's 100 less the 40 price leaves 60.0000, and the seller's 10 grows to 50.0000,
        // checked further down.
        Assert.Contains(buyerName + " Test User 60.0000", buyer.Text);
        Assert.DoesNotContain("Lamp", buyer.Text);
        await buyer.Get("BuyHistory.aspx");
        // " +" lets one or more spaces stand between the buyer and seller names.
        Assert.Matches("Lamp 40.0000 " + buyerName + " +" + sellerName, buyer.Text);
        await seller.Get("SellHistory.aspx");
        Assert.Contains(sellerName + " Test User 50.0000", seller.Text);
        Assert.Matches("Lamp 40.0000 " + buyerName + " +" + sellerName, seller.Text);
        await seller.Get("MyAvailableProds.aspx");
        Assert.DoesNotContain("Lamp", seller.Text);
    }

    [Fact]
    public async Task BuyingWithTooLittleCreditShowsTheErrorAndChangesNothing()
    {
        var (buyer, name) = await Browser.NewUser(10);
        await buyer.Get("AddToCart.aspx?productid=1");
        await buyer.Click("Add to cart");
        await buyer.Click("buy", "C# in Depth");
        // A credit of 10 is not enough for this product: the error shows, the credit stays at
        // 10.0000 and the item stays in the cart.
        Assert.Contains("اعتبار شما کافی نیست", buyer.Text);
        Assert.Contains(name + " Test User 10.0000", buyer.Text);
        Assert.Contains("C# in Depth", buyer.Text);
    }

    [Fact]
    public async Task ProductPutOnSaleAndEditedShowsAmongTheUsersProducts()
    {
        var (user, _) = await Browser.NewUser(0);
        await user.PutOnSale("Globe", "12.5");
        await user.Get("MyAvailableProds.aspx");
        // The price 12.5 comes back with four decimals, as 12.5000.
        Assert.Contains("Books, Globe, test, 12.5000", user.Text);
        await user.Click("Edit", "Globe");
        await user.Click("Update", null, (user.Names("ddlCategory")[0], "2"), (user.Names("txtProductName")[0], "Big globe"), (user.Names("txtPrice")[0], "14"));
        Assert.Contains("Games, Big globe, test, 14.0000", user.Text);
    }
}
