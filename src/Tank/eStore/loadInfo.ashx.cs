/*
 * Returns the session user's point balance and nickname as plain text in the form
 * "points|nickname", for example "1200|Abc", or "0" when no username is in the session.
 */
using System.Web;

namespace Tank.eStore
{
    public class LoadInfo : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {

            if (context.Session["username"] != null
                && !string.IsNullOrEmpty(context.Session["username"].ToString()))
            {

                string userName = context.Session["username"].ToString();
                int myMoney = 0;
                using (Bussiness.MemberShipBussiness u = new Bussiness.MemberShipBussiness())
                {
                    // The balance comes from MemberShipBussiness.CheckPoint for the session
                    // username.
                    myMoney = u.CheckPoint(userName);
                }
                // This default nickname is kept when GetUserLimitByUserName returns null.
                string nickName = "Nạc danh";
                using (Bussiness.PlayerBussiness db = new Bussiness.PlayerBussiness())
                {
                    SqlDataProvider.Data.PlayerLimitInfo playerInfo = db.GetUserLimitByUserName(userName);
                    if (playerInfo != null)
                    {
                        nickName = playerInfo.NickName;
                    }
                }
                string info = myMoney.ToString() + "|" + nickName;
                context.Response.Write(info);
            }
            else
            {
                // This reply has no "|", so the client can tell it apart from a logged-in reply.
                context.Response.Write("0");
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
