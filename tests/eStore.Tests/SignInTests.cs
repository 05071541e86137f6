/// <summary>
/// Checks sign-in to the main shop through Browser. A visitor is sent to login.aspx with a
/// ReturnUrl, the admin gets a page linking EditUser.aspx and ordinary users land on
/// defaultuser.aspx. A wrong password shows the error and leaves the protected pages closed, a
/// newly registered user can sign in, and LogOut.aspx closes the pages again.
/// </summary>
public class SignInTests
{
    [Fact]
    public async Task ApplicationStartsAndSendsVisitorsToSignIn()
    {
        var visitor = new Browser();
        await visitor.Get("DefaultUser.aspx");
        Assert.EndsWith("/login.aspx?ReturnUrl=%2fDefaultUser.aspx", visitor.Url.PathAndQuery);
        Assert.Contains("btnSignIn", visitor.Page);
    }

    [Fact]
    public async Task AdminLandsOnAnAdminPageAndUsersOnDefaultUser()
    {
        var admin = new Browser();
        await admin.SignIn("admin", "admin");
        Assert.Contains("EditUser.aspx", admin.Page);
        var user = new Browser();
        await user.SignIn("ali", "ali123");
        Assert.Equal("/defaultuser.aspx", user.Url.AbsolutePath);
        Assert.Contains("Ali", user.Text);
    }

    [Fact]
    public async Task WrongPasswordShowsTheErrorAndSignsNoOneIn()
    {
        var user = new Browser();
        await user.SignIn("ali", "wrong");
        Assert.Contains("نام کاربری یا رمز عبور اشتباه است", user.Text);
        await user.Get("Cart.aspx");
        Assert.Equal("/login.aspx", user.Url.AbsolutePath);
    }

    [Fact]
    public async Task RegisteredUserSignsIn()
    {
        var (user, name) = await Browser.NewUser(50);
        Assert.Equal("/defaultuser.aspx", user.Url.AbsolutePath);
        // NewUser(50) sets a credit of 50, which the page shows with four decimals as 50.0000.
        Assert.Contains(name + " Test User 50.0000", user.Text);
    }

    [Fact]
    public async Task SigningOutClosesThePages()
    {
        var user = new Browser();
        await user.SignIn("sara", "sara123");
        await user.Get("LogOut.aspx");
        Assert.Equal("/login.aspx", user.Url.AbsolutePath);
        await user.Get("BuyHistory.aspx");
        Assert.Equal("/login.aspx", user.Url.AbsolutePath);
    }
}
