/// <summary>
/// Runs the admin pages of the main shop against the live site. An ordinary user is sent to
/// defaultuser.aspx from each of them. The admin adds, renames and deletes a category, edits a
/// product another user put on sale and changes a user's credit, and each result is checked on the
/// pages that show it.
/// </summary>
public class AdminPagesTests
{
    static async Task<Browser> Admin()
    {
        var admin = new Browser();
        await admin.SignIn("admin", "admin");
        return admin;
    }

    [Fact]
    public async Task AdminPagesSendOthersToDefaultUser()
    {
        var user = new Browser();
        await user.SignIn("sara", "sara123");
        foreach (var page in new[] { "AddNewCategory.aspx", "EditCategroy.aspx", "EditProducts.aspx", "EditUser.aspx" })
        {
            await user.Get(page);
            Assert.Equal("/defaultuser.aspx", user.Url.AbsolutePath);
        }
        // The admin's own edit form, posted back by another user, saves nothing.
        var admin = await Admin();
        await admin.Get("EditProducts.aspx");
        await admin.Click("Edit", "Chess set");
        (user.Page, user.Url) = (admin.Page, admin.Url);
        // The user has just taken over the admin's page and address, so this postback carries the
        // admin's form and view state with the user's own cookies.
        await user.Click("Update", null, (user.Names("txtProductName")[0], "Draughts set"));
        Assert.Equal("/defaultuser.aspx", user.Url.AbsolutePath);
        await admin.Get("EditProducts.aspx");
        Assert.Contains("Chess set", admin.Text);
    }

    [Fact]
    public async Task AdminAddsEditsAndDeletesACategory()
    {
        var admin = await Admin();
        await admin.Get("AddNewCategory.aspx");
        // Names("DetailsView1")[0] is the first field of the insert form, set here to the new
        // category's name.
        await admin.Click("Insert", null, (admin.Names("DetailsView1")[0], "Maps"));
        await admin.Get("EditCategroy.aspx");
        Assert.Contains("Maps", admin.Text);
        await admin.Click("Edit", "Maps");
        await admin.Click("Update", null, (admin.Names("GridView1")[0], "Atlases"));
        Assert.Contains("Atlases", admin.Text);
        Assert.DoesNotContain("Maps", admin.Text);
        await admin.Click("Delete", "Atlases");
        Assert.DoesNotContain("Atlases", admin.Text);
    }

    [Fact]
    public async Task AdminEditsAProduct()
    {
        var (user, name) = await Browser.NewUser(0);
        await user.PutOnSale("Clock", "9");
        var admin = await Admin();
        await admin.Get("EditProducts.aspx");
        await admin.Click("Edit", "Clock");
        Assert.Contains(name, admin.Text);
        await admin.Click("Update", null, (admin.Names("ddlCategory")[0], "2"), (admin.Names("txtProductName")[0], "Wall clock"), (admin.Names("txtPrice")[0], "11"));
        await user.Get("DefaultUser.aspx");
        await user.Post(("__EVENTTARGET", user.Names("DropDownList1")[0]), (user.Names("DropDownList1")[0], "2"));
        // Category 2 must now list the product under its new name, with its description, the new
        // price in four decimals and the seller's name.
        Assert.Contains("Wall clock test 11.0000 " + name, user.Text);
    }

    [Fact]
    public async Task AdminEditsAUsersCredit()
    {
        var (user, name) = await Browser.NewUser(5);
        var admin = await Admin();
        await admin.Get("EditUser.aspx");
        await admin.Click("Edit", name);
        // [3] is the fourth GridView1 field of the row being edited, the one this test sets to
        // 321; the user's BuyHistory page then has to show that credit.
        await admin.Click("Update", null, (admin.Names("GridView1")[3], "321"));
        await user.Get("BuyHistory.aspx");
        Assert.Contains(name + " Test User 321.0000", user.Text);
    }
}
