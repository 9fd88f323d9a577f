/*
 * Opens password-protected SQLite connections to the local database file and runs SQL on them,
 * building the file from a script beside it on first use. Every public entry point opens its own
 * connection through OpenConnection, which first calls CreateDatabase, so whichever call comes
 * first creates the file. Only ExecuteSqlTranWithMainInsert can instead borrow a caller's open
 * connection. Multi-statement writes run inside one transaction that is rolled back and rethrown
 * on any error. Single statements, scalar checks and queries run without one.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 本地数据库（程序目录下 db\syririo.db）访问类，异常不在此处理
    /// </summary>
    class SQLiteDBManager
    {
        //数据库密码
        private static string strPassword = "<DB_PASSWORD>";
        //数据库文件
        private static readonly string dbFile = Consts.currentDir + @"db\syririo.db";
        /// <summary>
        /// Serializes CreateDatabase so two threads opening their first connections at the same
        /// moment cannot both see the file missing and both run the build script against the same
        /// path.
        /// </summary>
        private static readonly object createLock = new object();

        #region 连接

        /// <summary>
        /// Returns an open connection that the caller owns and must dispose; every helper below
        /// wraps it in a using block. The build check runs before each open, and FailIfMissing=True
        /// makes Open throw instead of quietly creating an empty database with no tables when the
        /// file is still absent, for example because the build script was not found.
        /// </summary>
        private static SQLiteConnection OpenConnection()
        {
            // Passes the program directory, so the path CreateDatabase checks is the same one
            // dbFile points at.
            CreateDatabase(Consts.currentDir);
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + dbFile + ";FailIfMissing=True");
            try
            {
                // SetPassword has to come before Open. The key is the stored password run through
                // Base64Encode and then MD5ToString, the same derivation CreateDatabase uses, so a
                // file built there opens here.
                connection.SetPassword(ConvertUtils.MD5ToString(ConvertUtils.Base64Encode(strPassword)));
                connection.Open();
            }
            catch
            {
                // If SetPassword or Open throws, the connection is disposed before rethrowing, so
                // the failed attempt keeps no handle and the caller still sees the original
                // exception.
                connection.Dispose();
                throw;
            }
            return connection;
        }

        /// <summary>
        /// 数据库文件不存在时按建库脚本建库（安装时、首次启动）
        /// </summary>
        /// <param name="dir">程序目录（以路径分隔符结尾），库和脚本在其下 db\</param>
        internal static void CreateDatabase(string dir)
        {
            // With dir = "C:\App\" these become C:\App\db\syririo.db and C:\App\db\syririo.sql;
            // without the trailing separator the names would run into the folder name.
            string dbPath = dir + @"db\syririo.db";
            string scriptPath = dir + @"db\syririo.sql";
            lock (createLock)
            {
                // An existing file is never rebuilt or migrated. With no script present nothing is
                // created, and OpenConnection's FailIfMissing then reports the absence.
                if (File.Exists(dbPath) || !File.Exists(scriptPath))
                {
                    return;
                }
                // The script is read before the try block, so a read failure propagates without
                // deleting anything; the database file does not exist yet at this point.
                string script = File.ReadAllText(scriptPath, Encoding.UTF8);
                try
                {
                    // This connection string has no FailIfMissing, so Open creates the file, and
                    // because the password is set first the new file takes the same key from the
                    // start.
                    using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + dbPath))
                    {
                        connection.SetPassword(ConvertUtils.MD5ToString(ConvertUtils.Base64Encode(strPassword)));
                        connection.Open();
                        using (SQLiteTransaction tran = connection.BeginTransaction())
                        {
                            // The whole script goes in as one command text, and its statements run
                            // one after another inside the single transaction, so a half-applied
                            // script is never committed.
                            using (SQLiteCommand cmd = new SQLiteCommand(script, connection, tran))
                            {
                                cmd.ExecuteNonQuery();
                            }
                            tran.Commit();
                        }
                    }
                }
                catch
                {
                    // By the time the catch runs, the using blocks have disposed the connection.
                    // The partly built file is deleted so the next OpenConnection tries the build
                    // again, and File.Delete does not throw when the file was never created.
                    File.Delete(dbPath);
                    throw;
                }
            }
        }

        #endregion

        #region 执行SQL语句

        /// <summary>
        /// 执行（带参数的）SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params SQLiteParameter[] cmdParms)
        {
            // Each call opens and disposes its own connection, so a statement here never joins a
            // transaction from the other helpers. With no parameters passed, cmdParms is an empty
            // array and AddRange adds nothing.
            using (SQLiteConnection connection = OpenConnection())
            {
                using (SQLiteCommand cmd = new SQLiteCommand(SQLString, connection))
                {
                    cmd.Parameters.AddRange(cmdParms);
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 在一个事务中执行多条SQL语句，返回影响的记录数合计
        /// </summary>
        public static int ExecuteSqlTran(ArrayList SQLStringList)
        {
            // Passing null as the parameter table makes every statement run without parameters.
            return ExecuteSqlTran(SQLStringList, null);
        }

        /// <summary>
        /// 在一个事务中执行多条带参数的SQL语句（key 为SQL语句，value 为 SQLiteParameter[] 或 null），返回影响的记录数合计
        /// </summary>
        public static int ExecuteSqlTran(Hashtable SQLStringList)
        {
            // The keys serve both as the statement list and as lookups into the same table.
            // Hashtable does not keep insertion order, so the statements may run in any order and
            // must not depend on one another.
            return ExecuteSqlTran(SQLStringList.Keys, SQLStringList);
        }

        /// <summary>
        /// Shared by both public overloads. It runs every entry on one command inside one
        /// transaction and returns the summed row counts, so three updates touching 2, 0 and 5 rows
        /// return 7. Any exception rolls the whole batch back and is rethrown, so either all
        /// statements apply or none do.
        /// </summary>
        private static int ExecuteSqlTran(IEnumerable SQLStringList, Hashtable cmdParmsList)
        {
            int count = 0;
            using (SQLiteConnection connection = OpenConnection())
            {
                using (SQLiteTransaction tran = connection.BeginTransaction())
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(connection))
                    {
                        cmd.Transaction = tran;
                        try
                        {
                            foreach (object sql in SQLStringList)
                            {
                                string strsql = sql.ToString();
                                // Entries of one character or less after trimming are skipped,
                                // such as an empty string or a lone ";", so stray separators in
                                // the list never run as commands.
                                if (strsql.Trim().Length > 1)
                                {
                                    cmd.CommandText = strsql;
                                    // Cleared for every statement; otherwise parameters bound for
                                    // the previous statement would still be attached to this one.
                                    cmd.Parameters.Clear();
                                    // Looked up with the original key object. A missing entry, or
                                    // a value that is not a SQLiteParameter[], gives null, and the
                                    // statement then runs with no parameters.
                                    SQLiteParameter[] cmdParms = cmdParmsList == null ? null : cmdParmsList[sql] as SQLiteParameter[];
                                    if (cmdParms != null)
                                    {
                                        cmd.Parameters.AddRange(cmdParms);
                                    }
                                    count += cmd.ExecuteNonQuery();
                                }
                            }
                            // Commit happens only after every statement succeeded, and other
                            // connections see none of the batch before this point.
                            tran.Commit();
                        }
                        catch
                        {
                            // Undoes every statement of the batch, then rethrows the first error
                            // that stopped it.
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// 在一个事务中先执行主表插入，再以新记录的ID（参数 idParameterName）执行各条子表语句
        /// </summary>
        /// <param name="conn">已打开的连接，null 时新建</param>
        /// <param name="mainSQLString">主表插入语句</param>
        /// <param name="idParameterName">子表语句中代表新ID的参数名，如 @alarmid</param>
        /// <param name="SQLStringList">子表语句</param>
        /// <param name="newId">主表新记录的ID</param>
        /// <returns>影响的记录数合计</returns>
        public static int ExecuteSqlTranWithMainInsert(SQLiteConnection conn, string mainSQLString, string idParameterName, ArrayList SQLStringList, out int newId)
        {
            int count = 0;
            newId = 0;
            // When conn is given, the caller keeps ownership and the connection stays open
            // afterwards; when it is null, a private connection is opened here and disposed in the
            // finally block.
            SQLiteConnection connection = conn ?? OpenConnection();
            try
            {
                using (SQLiteTransaction tran = connection.BeginTransaction())
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(connection))
                    {
                        cmd.Transaction = tran;
                        try
                        {
                            cmd.CommandText = mainSQLString;
                            // The main statement runs with no parameters, since the command's
                            // collection is still empty at this point.
                            count += cmd.ExecuteNonQuery();
                            // LastInsertRowId is the rowid of the latest insert on this
                            // connection, read before any child statement can insert again. If the
                            // main row gets rowid 42, every child statement runs with
                            // idParameterName = 42.
                            newId = (int)connection.LastInsertRowId;
                            foreach (object sql in SQLStringList)
                            {
                                cmd.CommandText = sql.ToString();
                                // Each child statement gets exactly one parameter, the new id. Any
                                // other values must already be written into the statement text.
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add(MakeSQLiteParameter(idParameterName, DbType.Int32, newId));
                                count += cmd.ExecuteNonQuery();
                            }
                            tran.Commit();
                        }
                        catch
                        {
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            finally
            {
                // Disposes only a connection this method opened; a caller's connection is left
                // open even after an exception.
                if (conn == null)
                {
                    connection.Dispose();
                }
            }
            return count;
        }

        /// <summary>
        /// 查询结果是否存在（第一行第一列非空且非0）
        /// </summary>
        public static bool Exists(string strSql)
        {
            using (SQLiteConnection connection = OpenConnection())
            {
                using (SQLiteCommand cmd = new SQLiteCommand(strSql, connection))
                {
                    // ExecuteScalar returns the first column of the first row. It gives null when
                    // there are no rows and DBNull when that value is NULL, and both count as not
                    // existing.
                    object obj = cmd.ExecuteScalar();
                    if (obj == null || obj == DBNull.Value)
                    {
                        return false;
                    }
                    // For COUNT(*), 0 gives false and 3 gives true; a non-numeric text value makes
                    // Convert.ToInt64 throw.
                    return Convert.ToInt64(obj) != 0;
                }
            }
        }

        /// <summary>
        /// 整理数据库文件（释放未使用的空间）
        /// </summary>
        public static void ExecuteDBZip()
        {
            // SQLite refuses VACUUM inside a transaction, so it goes through ExecuteSql, whose
            // command has none.
            ExecuteSql("VACUUM");
        }

        #endregion

        #region 查询

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            using (SQLiteConnection connection = OpenConnection())
            {
                using (SQLiteDataAdapter command = new SQLiteDataAdapter(SQLString, connection))
                {
                    DataSet ds = new DataSet();
                    // The rows land in a table named "ds", which callers read as Tables[0]; the
                    // DataSet stays usable after the connection is disposed because Fill has
                    // already copied them.
                    command.Fill(ds, "ds");
                    return ds;
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds a named, typed parameter in one expression so callers can write parameter lists
        /// inline, as VersionControl does.
        /// </summary>
        public static SQLiteParameter MakeSQLiteParameter(string ParamName, DbType DbType, object Value)
        {
            SQLiteParameter param = new SQLiteParameter(ParamName, DbType);
            param.Value = Value;
            return param;
        }
    }
}
