/*
 * Handles one purchase request for a store entry and answers with plain text or an HTML fragment.
 * The "id" and "count" parameters are parsed, the store entry is found with ItemMgr.FindeStore,
 * and its item template is found with ItemMgr.FindItemTemplate. Only when the session holds a
 * username does AddItem build a confirmation table, which is written to the response before the
 * purchase is passed to LoadingManager.AddPay. Every failure is reported as response text, not as
 * an HTTP status code. The session username is shared with the other eStore pages.
 */
using System;
using System.Web;
using System.Configuration;

namespace Tank.eStore
{
    /// <summary>
    /// IRequiresSessionState gives the handler read/write access to context.Session; without it
    /// Session is null and the username check below would throw.
    /// </summary>
    public class buyItem : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        public string LoginOnUrl
        {
            get
            {
                return ConfigurationManager.AppSettings["LoginOnUrl"];
            }
        }

        public void ProcessRequest(HttpContext context)
        {

            // Request[...] searches the query string, form, cookies and server variables in turn.
            // UrlDecode returns null for null input, so a missing parameter reaches the emptiness
            // check as null.
            string eStoreId = HttpUtility.UrlDecode(context.Request["id"]);
            string count = HttpUtility.UrlDecode(context.Request["count"]);
            if (!String.IsNullOrEmpty(eStoreId) && !string.IsNullOrEmpty(count))
            {
                int idStore, itemCount;
                // The parses short-circuit, so count is not parsed when id fails. Count must be at
                // least 1: "0", "-3", "abc" or "3000000000" (beyond Int32) all produce the error
                // text.
                if (!int.TryParse(eStoreId, out idStore) || !int.TryParse(count, out itemCount) || itemCount <= 0)
                {
                    context.Response.Write("Dữ liệu server bị lổi");
                    return;
                }
                // When no store entry or no template is found, neither branch writes anything and
                // the response body is empty.
                SqlDataProvider.Data.eStoreInfo estoreInfo = Bussiness.Managers.ItemMgr.FindeStore(idStore);
                if (estoreInfo != null)
                {
                    SqlDataProvider.Data.ItemTemplateInfo item = Bussiness.Managers.ItemMgr.FindItemTemplate(estoreInfo.TemplateID);
                    if (item != null)
                    {
                        // The username is whatever object the login flow stored in the session,
                        // read through ToString.
                        if (context.Session["username"] != null && !String.IsNullOrEmpty(context.Session["username"].ToString()))
                        {
                            // The fragment is written first, and the purchase is then handed to
                            // AddPay with the username, the validated quantity and the store id.
                            context.Response.Write(AddItem(item, estoreInfo, itemCount));
                            string userName = context.Session["username"].ToString();
                            LoadingManager.AddPay(userName, itemCount, idStore);
                        }
                        else
                        {
                            // Without a username nothing is passed to AddPay.
                            context.Response.Write("Bạn chưa đăng nhập, vui lòng đăng nhập để tiếp tục.");
                        }
                    }
                }

            }
            else
            {
                context.Response.Write("Dữ liệu server bị lổi");
            }
        }

        /// <summary>
        /// Builds the confirmation table: a picture, the item name with an optional rune label, the
        /// quantity, the unit price and the total.
        /// </summary>
        private string AddItem(SqlDataProvider.Data.ItemTemplateInfo info, SqlDataProvider.Data.eStoreInfo estore, int count)
        {

            string urlPic = ConfigurationManager.AppSettings["Resource"];
            // The picture URL is the "Resource" app setting followed by the path returned by
            // linkResource for the template's picture, category and sex.
            urlPic += LoadingManager.linkResource(info.Pic, info.CategoryID, info.NeedSex, 0);
            // The whole URL is lowercased, the configured base included.
            urlPic = urlPic.ToLower();
            // The first lookup treats the template id as a rune template; if that finds nothing,
            // the next-template lookup is tried and the level shown is raised by one.
            SqlDataProvider.Data.RuneTemplateInfo rune = LoadingManager.FindRuneTemplateID(info.TemplateID);
            int level = 0;

            string runeName = "";
            if (rune == null)
            {
                rune = LoadingManager.FindRuneNextTemplateID(info.TemplateID);
                if (rune != null)
                    level = 1;
            }
            if (rune != null)
            {
                // For example, a rune with BaseLevel 3 found through the next-template lookup
                // gives "Name 4"; the same rune found directly gives "Name 3".
                runeName = rune.Name + " " + (rune.BaseLevel + level);
            }
            int price = -1;
            int id = 1;
            if (estore == null)
            {
                price = 999999999;
            }
            else
            {
                id = estore.StoreID;
            }
            // The unit price shown and used for the total is the store entry's PriceValue.
            price = estore.PriceValue;
            // The image alt text and id both carry the store id, e.g. alt "15" and id "item15".
            string alterText = id.ToString();

            string tabSlide = "<table width=\"210\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            tabSlide += "                  <tr align=\"left\" valign=\"top\">";
            tabSlide += "                    <td width=\"81\"><a href=\"#\"><img id=\"item" + id + "\" alt=\"" + alterText + "\"  src=\"" + urlPic + "\"  height=\"79\" hspace=\"2\" vspace=\"3\" border=\"0\"></a>";
            tabSlide += "                        <div style=\"padding-left:0px; padding-top:5px\">";
            tabSlide += "                          <table width=\"55\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            tabSlide += "                            <tr align=\"left\" valign=\"middle\">";
            tabSlide += "                              <td width=\"12\">&nbsp;</td>";
            tabSlide += "                              <td>&nbsp;</td>";
            tabSlide += "                            </tr>";
            tabSlide += "                          </table>";
            tabSlide += "                      </div></td>";
            tabSlide += "                    <td><table width=\"121\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            tabSlide += "                        <tr>";
            // Without a rune, runeName is empty and the heading ends in a trailing space.
            tabSlide += "                          <td height=\"40\" align=\"left\" valign=\"middle\" class=\"style51\" style=\"background-image:url(images/rep_1.jpg); background-position:bottom ; background-repeat:repeat-x \"><strong>" + info.Name + " " + runeName + "</strong></td>";
            tabSlide += "                        </tr>";
            tabSlide += "                        <tr>";

            // The quantity shown is the parsed count from the request.
            tabSlide += "                          <td height=\"22\" align=\"left\" valign=\"middle\" class=\"style51\" style=\"background-image:url(images/rep_1.jpg); background-position:bottom ; background-repeat:repeat-x \"><strong>&nbsp;Số lượng: &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" +
                                    "                             " + count + "</strong></td>";
            tabSlide += "                        </tr>";
            tabSlide += "                        <tr>";
            tabSlide += "                          <td height=\"25\" align=\"left\" valign=\"bottom\" class=\"style51\" ><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            tabSlide += "                              <tr align=\"left\" valign=\"middle\">";
            tabSlide += "                                <td class=\"style7\"><strong>Giá: <span class=\"style81\">" + price + "</span></strong></td>";
            tabSlide += "                                <td align=\"right\"></td>";
            tabSlide += "                              </tr>";
            tabSlide += "                        <tr>";
            tabSlide += "                          <td height=\"25\" align=\"left\" valign=\"bottom\" class=\"style51\"><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            tabSlide += "                              <tr align=\"left\" valign=\"middle\">";
            // The total is int arithmetic in the default unchecked context: for example, price 150
            // and count 3 give 450.
            tabSlide += "                                <td class=\"style7\"><strong>Tổng cộng: <span class=\"style81\">" + price * count + "</span></strong></td>";
            tabSlide += "                                <td align=\"right\"></td>";
            tabSlide += "                              </tr>";
            tabSlide += "                          </table></td>";
            tabSlide += "                        </tr>";
            tabSlide += "                    </table>";
            tabSlide += "\t\t\t\t\t</td>";
            tabSlide += "                  </tr>";
            tabSlide += "                </table>";

            return tabSlide;


        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
