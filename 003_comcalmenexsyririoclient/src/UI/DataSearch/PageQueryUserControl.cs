/*
 * Pages through query results in two steps: pageQueryInitial counts the matching records with a
 * SQL template run against SQLite and derives the page count and the size of the last page from
 * pageSize, then pageQueryDisplay fetches one page using that shared state. pageSize must be set
 * first, and pageQueryInitial must run before pageQueryDisplay so that pageCount and rest match
 * the same condition.
 */
using System;
using System.Windows.Controls;
using System.Data;
using System.Windows;
using System.Data.SqlClient;
using System.Data.Odbc;
using com.calmenex.syririo.client.Common;

namespace com.calmenex.syririo.client.UI.DataSearch
{
    class PageQueryUserControl
    {
        public int pageSize
        { get; set; }

        public int pageCount
        { get; set; }

        public int pageCurrent
        { get; set; }

        public int nMax
        { get; set; }

        public int rest
        { get; set; }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// 初始化查询的分页参数
        /// </summary>
        /// <param name="queryCondition">查询条件</param>
        public void pageQueryInitial(string queryCondition)
        {
            // Reset first, so a failed or empty count leaves zero pages rather than values from an
            // earlier condition.
            pageCurrent = 0;
            pageCount = 0;
            nMax = 0;

            //获取报送数据记录总数SQL
            string sql = string.Format(ConstsSQL.SQL_SELECT_DATAREQUEST_NMAX, queryCondition);
            try
            {
                DataSet rs = null;
                //执行获取报送数据记录总数SQL
                rs = SQLiteDBManager.Query(sql);
                if (rs != null && rs.Tables[0].Rows.Count > 0)
                {
                    nMax = Convert.ToInt32(rs.Tables[0].Rows[0][0]);
                    if (nMax > 0)
                    {
                        // For example, 45 records with pageSize 20 give rest 5 and pageCount 3; 40
                        // records give rest 0 and pageCount 2.
                        rest = nMax % pageSize;
                        if (rest != 0)
                        {
                            pageCount = (nMax / pageSize) + 1;
                        }
                        else
                        {
                            pageCount = (nMax / pageSize);
                        }
                        pageCurrent = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a zero pageSize, is only logged; the page fields keep the
                // zeros set above.
                log.Error("【数据查询】初始化分页时出错：" + ex.Message);
            }
        }

        /// <summary>
        /// 翻页查询数据
        /// </summary>
        /// <returns></returns>
        public DataSet pageQueryDisplay(int pageCurrentForDisplay, string queryCondition)
        {
            int displaycount = pageSize;//显示数据条数设置为 pageSize
            // Only an uneven split has a short last page; page indexes are zero-based, so the last
            // one is pageCount - 1.
            if (rest != 0)//如果总页数不等于可以被整除页数
            {
                //如果当前页等于总页数的前一页
                if (pageCurrentForDisplay == pageCount - 1)
                {
                    displaycount = rest;//显示数据条目数设置为 rest
                }
                else
                {
                    displaycount = pageSize;//显示数据条数设置为 pageSize
                }
            }
            DataSet rs = null;
            try
            {
                //获取查询请求数据SQL
                string sql = string.Format(ConstsSQL.SQL_SELECT_PAGEQUERY, queryCondition, displaycount, pageCurrentForDisplay * pageSize);
                rs = SQLiteDBManager.Query(sql);
            }
            catch (Exception ex)
            {
                log.Error("【数据查询】翻页时出错：" + ex.Message);
            }
            // Null when the query threw.
            return rs;
        }

    }
}
