/*
 * Each Browser keeps its own cookies, the last response's HTML in Page and its final address in
 * Url, and every Get or Post replaces both, so each call acts on the page the previous one left.
 * Post rebuilds the current form from Page, Click turns a __doPostBack link into such a post, and
 * SignIn, NewUser and PutOnSale chain these into site steps. Parallel test runs are turned off for
 * the assembly, so all tests reach the one site and database in turn.
 */
using System.Net;
using System.Text.RegularExpressions;
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the started site (run.sh) over HTTP as a browser does: cookies, redirects, and Web Forms postbacks.
public class Browser
{
    /// <summary>
    /// The CookieContainer carries the sign-in and session cookies from request to request, so a
    /// Browser stays signed in; HttpClient follows redirects, and Url records where they ended.
    /// </summary>
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() })
    { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    public string Page = "";
    public Uri Url;

    /// <summary>
    /// Scripts and tags become spaces, runs of whitespace shrink to one space and entities are
    /// decoded, so &lt;td&gt;Lamp&lt;/td&gt;&lt;td&gt;40.0000&lt;/td&gt; reads " Lamp 40.0000 " for
    /// assertions.
    /// </summary>
    public string Text => WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(Page, "<script.*?</script>|<[^>]+>", " ", RegexOptions.Singleline), @"\s+", " "));

    public async Task<string> Get(string path)
    {
        var response = await http.GetAsync(path);
        Url = response.RequestMessage.RequestUri;
        return Page = await response.Content.ReadAsStringAsync();
    }

    // Posts the page's form back with its fields as they stand, changed by the given ones.
    public async Task<string> Post(params (string Name, string Value)[] fields)
    {
        var form = new Dictionary<string, string>();
        // Submit buttons are left out, so only a button given in fields is posted; an input
        // without a value attribute posts an empty string.
        foreach (Match m in Regex.Matches(Page, "<input [^>]*name=\"([^\"]+)\"[^>]*>"))
            if (!m.Value.Contains("type=\"submit\""))
                form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        // Each select posts the value of the first option the pattern finds; any other choice has
        // to come in through fields.
        foreach (Match m in Regex.Matches(Page, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
            form[m.Groups[1].Value] = Regex.Match(m.Value, "<option (?:selected=\"selected\" )?value=\"([^\"]*)\"").Groups[1].Value;
        foreach (var (name, value) in fields) form[name] = value;
        var response = await http.PostAsync(Url, new FormUrlEncodedContent(form));
        Url = response.RequestMessage.RequestUri;
        return Page = await response.Content.ReadAsStringAsync();
    }

    // Clicks the postback link with this text, in the first table row that holds rowText.
    public Task<string> Click(string text, string rowText = null, params (string, string)[] fields)
    {
        // First throws when no row holds rowText, which fails the test there; without rowText the
        // whole page is searched and its first matching link is used.
        var scope = rowText == null ? Page : Regex.Matches(Page, "<tr.*?</tr>", RegexOptions.Singleline).First(m => m.Value.Contains(rowText)).Value;
        var link = Regex.Match(scope, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)\"[^>]*>" + text + "</a>");
        Assert.True(link.Success, text + " not found");
        return Post([("__EVENTTARGET", link.Groups[1].Value), ("__EVENTARGUMENT", link.Groups[2].Value), .. fields]);
    }

    /// <summary>
    /// Gives the generated names that contain part, in page order, so callers pick fields by index,
    /// as boxes[0] for the first.
    /// </summary>
    public List<string> Names(string part) =>
        Regex.Matches(Page, "<(?:input|select) [^>]*name=\"([^\"]+)\"").Select(m => m.Groups[1].Value).Where(n => n.Contains(part)).ToList();

    public async Task SignIn(string user, string password)
    {
        await Get("login.aspx");
        await Post(("UserTextBox", user), ("PassTextBox", password), ("btnSignIn", "Sign in"));
    }

    // Registers a new user through login.aspx and signs in as that user.
    public static async Task<(Browser, string)> NewUser(int credit)
    {
        var browser = new Browser();
        // Ten hex characters of a new GUID keep each user name unique across runs on the same
        // database.
        var name = "t" + Guid.NewGuid().ToString("N")[..10];
        await browser.Get("login.aspx");
        var boxes = browser.Names("DetailsView1");
        await browser.Click("Insert", null, (boxes[0], name), (boxes[1], "pw"), (boxes[2], "Test"), (boxes[3], "User"), (boxes[4], credit.ToString()));
        Assert.Contains("کاربر جدید با موفقیت ایجاد شد", browser.Text);
        await browser.SignIn(name, "pw");
        return (browser, name);
    }

    // Puts a product on sale through AddNewProduct.aspx, in category 1 (Books).
    public async Task PutOnSale(string product, string price)
    {
        await Get("AddNewProduct.aspx");
        var boxes = Names("DetailsView1");
        await Click("Insert", null, (boxes[1], product), (boxes[2], "test"), (boxes[3], price));
    }
}
