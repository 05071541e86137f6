// Stand-in for the game server's data library (Bussiness, SqlDataProvider.Data), which can't be had here:
// only the members the game item shop calls, reading the game tables of the eStoreConnection database.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using SqlDataProvider.Data;

namespace SqlDataProvider.Data
{
    public class eStoreInfo
    {
        public int StoreID { get; set; }
        public int TemplateID { get; set; }
        public int PriceValue { get; set; }
        public int OldPriceValue { get; set; }
    }

    public class ItemTemplateInfo
    {
        public int TemplateID { get; set; }
        public string Name { get; set; }
        public string Pic { get; set; }
        public int CategoryID { get; set; }
        public int NeedSex { get; set; }
    }

    public class RuneTemplateInfo
    {
        public string Name { get; set; }
        public int BaseLevel { get; set; }
    }

    public class PlayerLimitInfo
    {
        public string NickName { get; set; }
    }
}

namespace Bussiness
{
    public class BaseBussiness : IDisposable
    {
        internal static List<T> Query<T>(string sql, Func<SqlDataReader, T> read, params object[] args)
        {
            using (SqlConnection cnn = new SqlConnection(ConfigurationManager.ConnectionStrings["eStoreConnection"].ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, cnn))
            {
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                cnn.Open();
                List<T> list = new List<T>();
                using (SqlDataReader rdr = cmd.ExecuteReader())
                    while (rdr.Read())
                        list.Add(read(rdr));
                return list;
            }
        }

        internal const string Store = "SELECT s.storeid, s.templateid, s.price, s.oldprice FROM estore s ";

        internal static eStoreInfo ReadStore(SqlDataReader r)
        {
            return new eStoreInfo { StoreID = (int)r[0], TemplateID = (int)r[1], PriceValue = (int)r[2], OldPriceValue = (int)r[3] };
        }

        public void Dispose() { }
    }

    public class ProduceBussiness : BaseBussiness
    {
        public eStoreInfo[] GetAlleStoreByDesc()
        {
            return Query(Store + "ORDER BY s.storeid DESC", ReadStore).ToArray();
        }

        public eStoreInfo[] GetAlleStoreTopBuy()
        {
            return Query(Store + "ORDER BY (SELECT coalesce(sum(b.count), 0) FROM estorebuy b WHERE b.storeid = s.storeid) DESC, s.storeid", ReadStore).ToArray();
        }

        public eStoreInfo[] GetAlleStoreSale()
        {
            return Query(Store + "WHERE s.oldprice > 0 ORDER BY s.storeid", ReadStore).ToArray();
        }
    }

    public class MemberShipBussiness : BaseBussiness
    {
        public int CheckPoint(string userName)
        {
            return Query("SELECT points FROM member WHERE username = @p0", r => (int)r[0], userName).FirstOrDefault();
        }
    }

    public class PlayerBussiness : BaseBussiness
    {
        public PlayerLimitInfo GetUserLimitByUserName(string userName)
        {
            return Query("SELECT nickname FROM player WHERE username = @p0", r => new PlayerLimitInfo { NickName = (string)r[0] }, userName).FirstOrDefault();
        }
    }
}

namespace Bussiness.Managers
{
    public static class ItemMgr
    {
        public static eStoreInfo FindeStore(int storeId)
        {
            return BaseBussiness.Query(BaseBussiness.Store + "WHERE s.storeid = @p0", BaseBussiness.ReadStore, storeId).FirstOrDefault();
        }

        public static ItemTemplateInfo FindItemTemplate(int templateId)
        {
            return BaseBussiness.Query("SELECT templateid, name, pic, categoryid, needsex FROM itemtemplate WHERE templateid = @p0",
                r => new ItemTemplateInfo { TemplateID = (int)r[0], Name = (string)r[1], Pic = (string)r[2], CategoryID = (int)r[3], NeedSex = (int)r[4] },
                templateId).FirstOrDefault();
        }
    }
}
