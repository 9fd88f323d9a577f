/*
 * Holds the installer's fixed texts as parallel string arrays that callers index by language, so
 * every array must keep its entries in the same language order. Only SOFTNAME has a third entry;
 * every other array has two. readonly fixes only the array references, and the elements can still
 * be reassigned at run time.
 */
namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 安装程序用的文字：[0] 中文，[1] 英文；SOFTNAME 另有 [2] TY 版。
    /// SOFTNAME 各项也是主画面的标题（语言资源 SOFTUPDATE_CLIENT / SOFTUPDATE_CLIENT_TY），
    /// 重复启动时按它查找已运行的窗口。
    /// </summary>
    public static class SetupResource
    {
        /// <summary>
        /// Since a running window is found by this text, each entry must stay identical to the
        /// matching main-window title, or a second launch will not find the first one.
        /// </summary>
        public static readonly string[] SOFTNAME = new string[] {
            "点钞机客户端", "Bill Counter Client", "点钞机客户端"
        };

        public static readonly string[] UNINSTLL_CONFIRM_MSG = new string[] {
            "卸载前是否备份数据库？选择“确定”后请指定备份文件夹。",
            "Back up the database before uninstalling? Choose OK, then pick the backup folder."
        };

        public static readonly string[] INSTLL_CONFIRM_MSG = new string[] {
            "本软件已经安装，请先卸载后再安装。",
            "This software is already installed. Please uninstall it first."
        };

        public static readonly string[] INFORMATION = new string[] {
            "提示", "Information"
        };

        public static readonly string[] WARING = new string[] {
            "警告", "Warning"
        };

        public static readonly string[] ERROR = new string[] {
            "错误", "Error"
        };

        /// <summary>
        /// Both entries end with a colon so the error detail can be appended directly after them.
        /// </summary>
        public static readonly string[] BACKUP_ERROR = new string[] {
            "数据库备份失败：", "Database backup failed: "
        };

        public static readonly string[] DATA_IMPORT = new string[] {
            "是否导入以前的数据库？", "Import a database from an earlier installation?"
        };

        public static readonly string[] DATA_IMPORT_ERROR = new string[] {
            "数据库未导入。", "No database was imported."
        };

        public static readonly string[] IMPORT_ERROR = new string[] {
            "数据导入失败", "Data import failed"
        };

        public static readonly string[] DATABASE_FILE = new string[] {
            "数据库文件", "Database file"
        };
    }
}
