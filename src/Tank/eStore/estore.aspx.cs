/*
 * Renders the store page for a logged-in user. The session username and password are checked again
 * with LoadingManager.Login, and any failure, including any exception, redirects to the configured
 * login URL. Three store lists, newest, best-selling and on sale, are loaded from
 * ProduceBussiness, and each entry is turned into an HTML list item by AddItem. AddTabs places the
 * three lists into a tabbed block whose script starts a MovingBoxes slider for each list. Each
 * item gets an id of list prefix plus store id, and this id is passed to the client-side
 * ViewDetail and BuyItem functions and to the quantity input's id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

namespace Tank.eStore
{
    public class estore : System.Web.UI.Page
    {
        /// <summary>
        /// These controls are declared in the page markup; tabscontent receives the complete tabs
        /// HTML as its Text.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label tabscontent;

        /// <summary>
        /// This is the redirect target for every failure path in Page_Load.
        /// </summary>
        public string LoginOnUrl
        {
            get
            {
                return ConfigurationManager.AppSettings["LoginOnUrl"];
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Redirect with endResponse false does not abort the thread, so the return is what
                // stops the rest of Page_Load.
                if (Session["username"] == null || string.IsNullOrEmpty(Session["username"].ToString()))
                {
                    Response.Redirect(LoginOnUrl, false);
                    return;
                }
                // A missing "password" entry makes ToString throw, and that exception ends up in
                // the catch below, which redirects.
                if (!LoadingManager.Login(Session["username"].ToString(), Session["password"].ToString()))
                {
                    Response.Redirect(LoginOnUrl, false);
                    return;
                }

                // list1 holds the best-selling entries and list2 the sale entries, although they
                // are fetched in the opposite order.
                SqlDataProvider.Data.eStoreInfo[] list = null; SqlDataProvider.Data.eStoreInfo[] list1 = null; SqlDataProvider.Data.eStoreInfo[] list2 = null;
                string sl = ""; string sl1 = ""; string sl2 = "";
                // The business object is disposed once the three queries have finished; the lists
                // are used after that.
                using (Bussiness.ProduceBussiness db = new Bussiness.ProduceBussiness())
                {
                    list = db.GetAlleStoreByDesc();
                    list2 = db.GetAlleStoreSale();
                    list1 = db.GetAlleStoreTopBuy();
                }

                // A null list leaves its string empty, which renders an empty slider.
                if (list != null)
                {
                    foreach (SqlDataProvider.Data.eStoreInfo item in list)
                    {
                        // The prefix is placed before the store id: for example, StoreID 7 in the
                        // sale list gives "tab27", so the image id is "itemtab27" and the quantity
                        // input id is "counttab27".
                        sl += AddItem(item, "tab");

                    }
                }
                if (list1 != null)
                {
                    foreach (SqlDataProvider.Data.eStoreInfo item in list1)
                    {
                        sl1 += AddItem(item, "tab1");

                    }
                }
                if (list2 != null)
                {
                    foreach (SqlDataProvider.Data.eStoreInfo item in list2)
                    {
                        sl2 += AddItem(item, "tab2");

                    }
                }


                // The string order here sets the tab order: new items first, then best-selling,
                // then on sale.
                tabscontent.Text = AddTabs(sl, sl1, sl2);
            }
            catch
            {
                // Any exception, such as a database error or a missing template, sends the user to
                // the login URL rather than showing an error.
                Response.Redirect(LoginOnUrl, false);
            }
        }

        /// <summary>
        /// Builds a container div#tabs with links to #tabs-1 to #tabs-3. Each panel wraps its items
        /// in ul#slider, ul#slider1 or ul#slider2, in the same order as the arguments. The inline
        /// script needs jQuery, jQuery UI tabs and the movingBoxes plugin to be loaded on the page.
        /// </summary>
        private string AddTabs(string tab1, string tab2, string tab3)
        {
            string tabs = " <div id=\"tabs\">";
            tabs += "<ul>";
            tabs += "<li><a href=\"#tabs-1\">Item mới</a></li>";
            tabs += "    <li><a href=\"#tabs-2\">Item bán chạy</a></li>";
            tabs += "        <li><a href=\"#tabs-3\">Item giảm giá</a></li>";
            tabs += " </ul>";
            tabs += "<div id=\"tabs-1\">";
            tabs += "<div id=\"wrapper\"><!-- MovingBoxes Slider -->";
            tabs += "    <ul id=\"slider\">\t";
            tabs += tab1;
            tabs += "    </ul>";
            tabs += "</div><!-- end wrapper -->";
            tabs += "</div>";
            tabs += "<div id=\"tabs-2\">";
            tabs += "<div id=\"wrapper1\"><!-- MovingBoxes Slider -->";
            tabs += "    <ul id=\"slider1\">\t";
            tabs += tab2;
            tabs += "    </ul>";
            tabs += "</div><!-- end wrapper -->";
            tabs += "</div>";
            tabs += "<div id=\"tabs-3\">";
            tabs += "<div id=\"wrapper2\"><!-- MovingBoxes Slider -->";
            tabs += "    <ul id=\"slider2\">\t";
            tabs += tab3;
            tabs += "    </ul>";
            tabs += "</div><!-- end wrapper -->";
            tabs += "</div>";
            tabs += "</div>";

            tabs += "<script>";
            // Inside one ready handler, each slider is started at panel 2 before the tabs widget
            // is applied.
            tabs += "$(function() {";
            tabs += " $('#slider').movingBoxes({";
            tabs += "    startPanel: 2";
            tabs += "});";
            tabs += "$('#slider1').movingBoxes({";
            tabs += "    startPanel: 2";
            tabs += "});";
            tabs += "$('#slider2').movingBoxes({";
            tabs += "    startPanel: 2";
            tabs += "});";
            tabs += "$(\"#tabs\" ).tabs();";
            tabs += "});";
            tabs += "</script>";
            return tabs;
        }

        /// <summary>
        /// Produces one li element for a store entry; tab is the list prefix that makes up the
        /// element ids.
        /// </summary>
        private string AddItem(SqlDataProvider.Data.eStoreInfo estore, string tab)
        {
            // The template is looked up from the entry's TemplateID and dereferenced below, so a
            // missing template throws and Page_Load redirects.
            SqlDataProvider.Data.ItemTemplateInfo info = Bussiness.Managers.ItemMgr.FindItemTemplate(estore.TemplateID);

            string urlPic = ConfigurationManager.AppSettings["Resource"];
            urlPic += LoadingManager.linkResource(info.Pic, info.CategoryID, info.NeedSex, 0);

            urlPic = urlPic.ToLower();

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
            // The displayed price is always the entry's PriceValue.
            price = estore.PriceValue;
            string idName = tab;
            idName += id.ToString();
            string alterText = id.ToString();
            string tabSlide = "<li><table width=\"210\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            tabSlide += "                  <tr align=\"left\" valign=\"top\">";
            tabSlide += "                    <td width=\"81\"><a href=\"#\"><img id=\"item" + idName + "\" alt=\"" + alterText + "\"  src=\"" + urlPic + "\"  height=\"71\" hspace=\"2\" vspace=\"3\" border=\"0\"></a>";
            tabSlide += "                        <div style=\"padding-left:0px; padding-top:5px\">";
            tabSlide += "                          <table width=\"55\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            tabSlide += "                            <tr align=\"left\" valign=\"middle\">";
            tabSlide += "                              <td width=\"12\"><img alt=\"\"  src=\"images/point_4.jpg\" width=\"9\" height=\"9\"></td>";
            // The detail link and the buy button both pass idName, so the client receives the
            // prefix and the store id as one string.
            tabSlide += "                              <td><a href=\"javascript:void();\" onclick=\"ViewDetail('" + idName + "');\" class=\"style6\">Chi tiết</a></td>";
            tabSlide += "                            </tr>";
            tabSlide += "                          </table>";
            tabSlide += "                      </div></td>";
            tabSlide += "                    <td><table width=\"121\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            tabSlide += "                        <tr>";
            tabSlide += "                          <td height=\"40\" align=\"left\" valign=\"middle\" class=\"style51\" style=\"background-image:url(images/rep_1.jpg); background-position:bottom ; background-repeat:repeat-x \"><strong>" + info.Name + "</strong></td>";
            tabSlide += "                        </tr>";
            tabSlide += "                        <tr>";
            // The quantity input defaults to 1 and accepts at most two characters; buyItem rejects
            // values that do not parse or are below 1.
            tabSlide += "                          <td height=\"22\" align=\"left\" valign=\"middle\" class=\"style51\" style=\"background-image:url(images/rep_1.jpg); background-position:bottom ; background-repeat:repeat-x \">&nbsp;Số lượng: &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"
                       + "                             <input id=\"count" + idName + "\" style=\"width:40px; height:18px; font-size:11px; text-align:right\" type=\"text\" value =\"1\" maxlength=\"2\" /></td>";
            tabSlide += "                        </tr>";
            // The old-price row is added only when OldPriceValue is positive, so a zero or
            // negative value hides it.
            if (estore.OldPriceValue > 0)
            {


                tabSlide += "                        <tr>";
                tabSlide += "                          <td height=\"25\" align=\"left\" valign=\"bottom\" class=\"style51\"><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
                tabSlide += "                              <tr align=\"left\" valign=\"middle\">";
                tabSlide += "                                <td class=\"style7\"><strong>Giá cũ: <span class=\"style811\">" + estore.OldPriceValue + "</span></strong></td>";
                tabSlide += "                                <td align=\"right\"></td>";
                tabSlide += "                              </tr>";
                tabSlide += "                          </table></td>";
                tabSlide += "                        </tr>";

            }
            tabSlide += "                        <tr>";
            tabSlide += "                          <td height=\"25\" align=\"left\" valign=\"bottom\" class=\"style51\"><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
            tabSlide += "                              <tr align=\"left\" valign=\"middle\">";
            tabSlide += "                                <td class=\"style7\"><strong>Giá: <span class=\"style81\">" + price + "</span></strong></td>";
            tabSlide += "                                <td align=\"right\"><a href=\"javascript:void();\" onclick=\"BuyItem('" + idName + "');\"><img alt=\"\"  src=\"images/buy.jpg\" width=\"45\" height=\"16\" border=\"0\"></a></td>";
            tabSlide += "                              </tr>";
            tabSlide += "                          </table></td>";
            tabSlide += "                        </tr>";
            tabSlide += "                    </table>";
            tabSlide += "\t\t\t\t\t</td>";
            tabSlide += "                  </tr>";
            tabSlide += "                </table></li>";
            return tabSlide;

        }
    }
}
