/*
 * Exercises the game item shop under Tank/eStore through sessions set up by GameSignIn.ashx. The
 * shop pages and handlers serve a session whose name and password match a member and turn any
 * other away. The tests use seeded members and the store items 1, 3 and 4, and check prices, point
 * deduction, best-seller order, rune names and the error texts.
 */
using System.Text.RegularExpressions;

public class GameShopTests
{
    static async Task<Browser> Member(string name, string password)
    {
        var member = new Browser();
        await member.Get("GameSignIn.ashx");
        await member.Post(("username", name), ("password", password));
        return member;
    }

    [Fact]
    public async Task MemberSeesTheThreeTabsAndOthersAreSentToSignIn()
    {
        var member = await Member("gamer", "gamer123");
        Assert.Equal("/Tank/eStore/estore.aspx", member.Url.AbsolutePath);
        Assert.Contains("Iron Helmet", member.Text);
        Assert.Contains("Giá cũ: 300 Giá: 250", Regex.Match(member.Text, "Item giảm giá.*").Value);
        var visitor = new Browser();
        await visitor.Get("Tank/eStore/estore.aspx");
        Assert.Equal("/GameSignIn.ashx", visitor.Url.AbsolutePath);
        var wrong = await Member("gamer", "bad");
        Assert.Equal("/GameSignIn.ashx", wrong.Url.AbsolutePath);
    }

    [Fact]
    public async Task BuyingTakesThePointsAndLeadsTheBestSellers()
    {
        var member = await Member("gamer", "gamer123");
        // loadInfo.ashx answers points|nickname; reading the points first keeps the check right
        // whatever earlier runs have spent.
        var points = int.Parse((await member.Get("Tank/eStore/loadInfo.ashx")).Split('|')[0]);
        await member.Get("Tank/eStore/buyItem.ashx?id=4&count=2");
        Assert.Contains("Power Rune II Power 2", member.Text);
        Assert.Contains("Tổng cộng: 240", member.Text);
        Assert.Equal(points - 240 + "|Gunner", await member.Get("Tank/eStore/loadInfo.ashx"));
        await member.Get("Tank/eStore/estore.aspx");
        // Item 4, now bought twice more, must head slider1: its first entry starts with a table
        // and the first image alt in it is 4.
        Assert.StartsWith("<li><table", Regex.Match(member.Page, "id=\"slider1\">\t(.*)", RegexOptions.Singleline).Groups[1].Value);
        Assert.Equal("4", Regex.Match(member.Page, "id=\"slider1\".*?alt=\"(\\d+)\"", RegexOptions.Singleline).Groups[1].Value);
    }

    [Fact]
    public async Task RuneItemIsNamedWithItsLevel()
    {
        var member = await Member("tanker", "tanker123");
        await member.Get("Tank/eStore/buyItem.ashx?id=3&count=1");
        Assert.Contains("Power Rune Power 1", member.Text);
    }

    [Fact]
    public async Task BadCountsAndVisitorsGetTheCodesTexts()
    {
        var member = await Member("gamer", "gamer123");
        // A zero or missing count gets the server-data error text; a caller with no session gets
        // the sign-in text, and loadInfo gives 0.
        Assert.Equal("Dữ liệu server bị lổi", await member.Get("Tank/eStore/buyItem.ashx?id=1&count=0"));
        Assert.Equal("Dữ liệu server bị lổi", await member.Get("Tank/eStore/buyItem.ashx?id=1"));
        var visitor = new Browser();
        Assert.Equal("Bạn chưa đăng nhập, vui lòng đăng nhập để tiếp tục.", await visitor.Get("Tank/eStore/buyItem.ashx?id=1&count=1"));
        Assert.Equal("0", await visitor.Get("Tank/eStore/loadInfo.ashx"));
    }
}
