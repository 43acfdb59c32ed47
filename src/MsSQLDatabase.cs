/*
 * Gives SQL Server access through ADO.NET. The plain methods open a fresh SqlConnection per call,
 * run one statement and close it, while the *Transaction methods run a list of statements on one
 * connection inside one SqlTransaction. Update, Delete and Insert build their SQL text from
 * Hashtable keys such as "@Name": the column is the key with "@" removed, and ParametreEkle binds
 * the same keys as parameters. InsertTransaction records new identities in lastInsertRowIds, and
 * later inserts or updates can copy the highest recorded id for a table, so parent rows must be
 * inserted first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Data.SqlClient;
using System.Diagnostics;
using service.netsis.britevan;

public class MsSQLDatabase
{
    string dbConnection;
    /// <summary>
    /// Only InsertTransaction assigns cnn, command and tr; UpdateTransaction, DeleteTransaction and
    /// the using blocks declare locals of the same names that hide these fields. With
    /// otoTransaction false they stay open here after InsertTransaction returns, and its next call
    /// replaces them.
    /// </summary>
    public SqlConnection cnn = null;
    public SqlCommand command = null;
    public SqlTransaction tr = null;
    /// <summary>
    /// Identities recorded by InsertTransaction, kept across calls on this instance and read by
    /// InsertTransaction and UpdateTransaction; only the failure path of InsertTransaction removes
    /// entries.
    /// </summary>
    public List<LastInsertRowIdDTO> lastInsertRowIds = new List<LastInsertRowIdDTO>();
    public MsSQLDatabase()
    {
        dbConnection = ConfigurationManager.ConnectionStrings["SqlConn"].ConnectionString;
    }
    public MsSQLDatabase(string serverName, string dbName, string userName, string password)
    {
        dbConnection = string.Format("Data Source={0};Initial Catalog={1};Persist Security Info=True;User ID={2};Password={3}", serverName, dbName, userName, password);
    }
    /// <summary>
    /// Reports through sonuc and mesaj instead of throwing: mesaj holds a fixed success text or the
    /// exception's message. The connection is closed and disposed in every case, and a failure
    /// while closing is ignored.
    /// </summary>
    public void BaglantiTest(out bool sonuc, out string mesaj)
    {
        SqlConnection cn = null;
        try
        {
            cn = new SqlConnection(dbConnection);
            cn.Open();
            sonuc = true;
            mesaj = "Bağlantı başarılı";
        }
        catch (Exception ex)
        {
            sonuc = false;
            mesaj = ex.Message;
        }
        finally
        {
            if (cn != null)
            {
                try
                {
                    cn.Close();
                }
                catch (Exception)
                {
                }
                finally
                {
                    cn.Dispose();
                }
            }
        }
    }
    /// <summary>
    /// Opens its own connection, loads the whole result of sql into a DataTable and closes it; the
    /// SQL text runs as given, with no parameters.
    /// </summary>
    public DataTable GetDataTable(string sql)
    {
        DataTable dt = new DataTable();
        try
        {
            using (SqlConnection cnn = new SqlConnection(dbConnection))
            {
                cnn.Open();
                SqlCommand mycommand = new SqlCommand(sql, cnn);
                using (SqlDataReader reader = mycommand.ExecuteReader())
                    dt.Load(reader);
                cnn.Close();
            }
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }
        return dt;
    }
    /// <summary>
    /// As GetDataTable(sql): any failure is rethrown as a plain Exception carrying only the message.
    /// </summary>
    public DataTable GetDataTable(string sql, Hashtable param)
    {
        DataTable dt = new DataTable();
        try
        {
            using (SqlConnection cnn = new SqlConnection(dbConnection))
            {
                cnn.Open();
                SqlCommand mycommand = new SqlCommand(sql, cnn);
                // Each Hashtable key becomes a parameter name, so keys must match the @names
                // written in sql.
                ParametreEkle(mycommand, param);
                using (SqlDataReader reader = mycommand.ExecuteReader())
                    dt.Load(reader);
                cnn.Close();
            }
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }
        return dt;
    }
    /// <summary>
    /// Returns the affected row count; there is no catch here, so errors reach the caller, and
    /// ClearTable turns them into false.
    /// </summary>
    public int ExecuteNonQuery(string sql)
    {
        using (SqlConnection cnn = new SqlConnection(dbConnection))
        {
            cnn.Open();
            SqlCommand mycommand = new SqlCommand(sql, cnn);
            int ret = mycommand.ExecuteNonQuery();
            cnn.Close();
            return ret;
        }
    }
    /// <summary>
    /// Returns the first column of the first row as text. No rows gives null and so string.Empty; a
    /// NULL value is DBNull, whose ToString is also empty, so both cases look the same.
    /// </summary>
    public string ExecuteScalar(string sql)
    {
        object result;
        using (SqlConnection cnn = new SqlConnection(dbConnection))
        {
            cnn.Open();
            SqlCommand mycommand = new SqlCommand(sql, cnn);
            result = mycommand.ExecuteScalar();
            cnn.Close();
        }
        if (result != null)
        {
            return result.ToString();
        }
        return string.Empty;
    }
    public int Update(string tableName, Hashtable data, Hashtable param)
    {
        var sorgu = "";
        var whereSql = "";
        var sonuc = 0;
        if (data.Count >= 1)
        {
            foreach (DictionaryEntry r in data)
            {
                // Column is the key with every "@" removed and the placeholder is the key itself,
                // e.g. "@Name" yields " Name = @Name,".
                sorgu += string.Format(" {0} = {1},", r.Key.ToString().Replace("@", ""), r.Key.ToString());
            }
            sorgu = sorgu.Substring(0, sorgu.Length - 1);
        }
        // An empty param leaves whereSql empty and gives "where ;", which SQL Server rejects; the
        // catch then returns 0, so no update runs without a condition.
        if (param.Count >= 1)
        {
            foreach (DictionaryEntry r in param)
            {
                whereSql += string.Format(" {0} = {1} AND", r.Key.ToString().Replace("@", ""), r.Key.ToString());
            }
            whereSql = whereSql.Substring(0, whereSql.Length - 3);
        }
        try
        {
            // One parameter set serves both clauses; on a key present in both tables the param
            // value wins, so set and where then use the same value.
            var parametreler = UpdateWith(data, param);
            var guncellemeSql = string.Format("update {0} set {1} where {2};", tableName, sorgu, whereSql);
            using (SqlConnection cnn = new SqlConnection(dbConnection))
            {
                SqlCommand command = new SqlCommand();
                // 0 removes the command time limit, so a blocked update waits without limit.
                command.CommandTimeout = 0;
                command.Connection = cnn;
                command.CommandText = guncellemeSql;
                ParametreEkle(command, parametreler);
                cnn.Open();
                sonuc = command.ExecuteNonQuery();
                cnn.Close();
                ParametreTemizle(command);
            }
        }
        catch (Exception ex)
        {
            sonuc = 0;
            Log.LogKaydet(ex.Message, 0, EventLogEntryType.Error);
        }
        return sonuc;
    }
    /// <summary>
    /// Runs each UpdateList item on one connection and transaction, committing only after every
    /// statement succeeded. The result is the last statement's count alone, not a total; an empty
    /// list commits nothing and returns 0.
    /// </summary>
    public int UpdateTransaction(List<UpdateList> updateList)
    {
        int sonuc = 0;

        SqlConnection cnn = null;
        SqlCommand command = null;
        SqlTransaction tr = null;
        try
        {
            cnn = new SqlConnection(dbConnection);
            cnn.Open();
            tr = cnn.BeginTransaction();
            command = cnn.CreateCommand();
            command.Transaction = tr;
            command.CommandTimeout = 0;

            foreach (var update in updateList)
            {
                var sorgu = "";
                var whereSql = "";

                if (update.Data.Count >= 1)
                {
                    foreach (DictionaryEntry r in update.Data)
                    {
                        sorgu += string.Format(" {0} = {1},", r.Key.ToString().Replace("@", ""), r.Key.ToString());
                    }
                    sorgu = sorgu.Substring(0, sorgu.Length - 1);
                }
                if (update.Param.Count >= 1)
                {
                    foreach (DictionaryEntry r in update.Param)
                    {
                        whereSql += string.Format(" {0} = {1} AND", r.Key.ToString().Replace("@", ""), r.Key.ToString());
                    }
                    whereSql = whereSql.Substring(0, whereSql.Length - 3);
                }

                // Overwrites the keys named in LastRows with the highest id recorded for
                // LastRowTable; LastRows values are never read. The set clause is already built,
                // so a key not also in Data becomes a parameter but no column. Data is the
                // caller's Hashtable, changed in place.
                if (update.LastRows != null)
                {
                    if (update.LastRows.Count > 0)
                    {
                        // E.g. entries (A,3), (B,9), (A,7) with LastRowTable A give 7; no entry
                        // for the table leaves Data unchanged.
                        var lastRow = lastInsertRowIds.OrderByDescending(q => q.LastRowId).FirstOrDefault(q => q.LastTableName == update.LastRowTable);
                        if (lastRow != null)
                        {
                            foreach (DictionaryEntry item in update.LastRows)
                            {
                                update.Data[item.Key.ToString()] = lastRow.LastRowId;
                            }
                        }
                    }
                }

                var parametreler = UpdateWith(update.Data, update.Param);
                var updateSql = string.Format("update {0} set {1} where {2};", update.TableName, sorgu, whereSql);

                command.CommandText = updateSql;
                ParametreEkle(command, parametreler);
                sonuc = command.ExecuteNonQuery();
                ParametreTemizle(command);
            }
            tr.Commit();
        }
        catch (SqlException ex)
        {
            sonuc = 0;
            string err = string.Format("Güncelleme Yapılamadı.\nHata:\n{0}", ex.Message);
            Log.LogKaydet(err, 0, EventLogEntryType.Error);
            if (tr != null)
            {
                try
                {
                    tr.Rollback();
                }
                catch (SqlException ex2)
                {
                    Console.WriteLine("Transaction rollback failed.");
                    Console.WriteLine("Error: {0}", ex2.ToString());
                }
                finally
                {
                    tr.Dispose();
                }
            }
        }
        finally
        {
            if (command != null)
            {
                command.Dispose();
            }
            if (tr != null)
            {
                tr.Dispose();
            }
            if (cnn != null)
            {
                try
                {
                    cnn.Close();
                }
                catch (SqlException ex2)
                {
                    Console.WriteLine("Closing connection failed.");
                    Console.WriteLine("Error: {0}", ex2.ToString());
                }
                finally
                {
                    cnn.Dispose();
                }
            }
        }
        return sonuc;
    }
    /// <summary>
    /// Deletes rows of tableName matching every key of param, joined with AND. An empty param
    /// yields "where ;", which is rejected and returns 0, so this never empties a whole table;
    /// ClearTable does that.
    /// </summary>
    public int Delete(string tableName, Hashtable param)
    {
        var whereSql = "";
        var sonuc = 0;
        try
        {
            if (param.Count >= 1)
            {
                foreach (DictionaryEntry d in param)
                {
                    whereSql += string.Format(" {0} = {1} AND", d.Key.ToString().Replace("@", ""), d.Key.ToString());
                }
                whereSql = whereSql.Substring(0, whereSql.Length - 3);
            }
            string guncellemeSql = string.Format("delete from {0} where {1};", tableName, whereSql);
            using (SqlConnection cnn = new SqlConnection(dbConnection))
            {
                SqlCommand command = new SqlCommand();
                command.CommandTimeout = 0;
                command.Connection = cnn;
                command.CommandText = guncellemeSql;
                ParametreEkle(command, param);
                cnn.Open();
                sonuc = command.ExecuteNonQuery();
                cnn.Close();
            }
        }
        catch (Exception ex)
        {
            sonuc = 0;
            Log.LogKaydet(ex.Message, 0, EventLogEntryType.Error);
        }
        return sonuc;
    }
    /// <summary>
    /// Runs each DeleteList item in one transaction; Data holds each item's where keys. Unlike
    /// UpdateTransaction it sums the deleted rows, e.g. items deleting 2 and 3 rows return 5, or 0
    /// after a rolled-back SqlException.
    /// </summary>
    public int DeleteTransaction(List<DeleteList> deleteList)
    {
        int sonuc = 0;

        SqlConnection cnn = null;
        SqlCommand command = null;
        SqlTransaction tr = null;
        try
        {
            cnn = new SqlConnection(dbConnection);
            cnn.Open();
            tr = cnn.BeginTransaction();
            command = cnn.CreateCommand();
            command.Transaction = tr;
            command.CommandTimeout = 0;

            foreach (var d in deleteList)
            {
                var whereSql = "";

                if (d.Data.Count >= 1)
                {
                    foreach (DictionaryEntry r in d.Data)
                    {
                        whereSql += string.Format(" {0} = {1} AND", r.Key.ToString().Replace("@", ""), r.Key.ToString());
                    }
                    whereSql = whereSql.Substring(0, whereSql.Length - 3);
                }

                var deleteSql = string.Format("delete from {0} where {1};", d.TableName, whereSql);

                command.CommandText = deleteSql;
                ParametreEkle(command, d.Data);
                sonuc += command.ExecuteNonQuery();
                ParametreTemizle(command);
            }
            tr.Commit();
        }
        catch (SqlException ex)
        {
            sonuc = 0;
            string err = string.Format("Silme Yapılamadı.\nHata:\n{0}", ex.Message);
            Log.LogKaydet(err, 0, EventLogEntryType.Error);
            if (tr != null)
            {
                try
                {
                    tr.Rollback();
                }
                catch (SqlException ex2)
                {
                    Console.WriteLine("Transaction rollback failed.");
                    Console.WriteLine("Error: {0}", ex2.ToString());
                }
                finally
                {
                    tr.Dispose();
                }
            }
        }
        finally
        {
            if (command != null)
            {
                command.Dispose();
            }
            if (tr != null)
            {
                tr.Dispose();
            }
            if (cnn != null)
            {
                try
                {
                    cnn.Close();
                }
                catch (SqlException ex2)
                {
                    Console.WriteLine("Closing connection failed.");
                    Console.WriteLine("Error: {0}", ex2.ToString());
                }
                finally
                {
                    cnn.Dispose();
                }
            }
        }
        return sonuc;
    }
    public int Insert(string tableName, Hashtable data)
    {
        string sqlKolon = "", sqlValue = "";
        var sonuc = 0;
        // Columns and values grow in the same loop, so they stay paired whatever order the
        // Hashtable yields: {"@Name", "@Age"} gives ( Name, Age) with ( @Name, @Age), or both
        // reversed.
        foreach (DictionaryEntry d in data)
        {
            sqlKolon += string.Format(" {0},", d.Key.ToString().Replace("@", ""));
            sqlValue += string.Format(" {0},", d.Key.ToString());
        }
        sqlKolon = sqlKolon.Substring(0, sqlKolon.Length - 1);
        sqlValue = sqlValue.Substring(0, sqlValue.Length - 1);
        try
        {
            string insertSql = string.Format("insert into {0}({1}) values({2});", tableName, sqlKolon, sqlValue);
            using (SqlConnection cnn = new SqlConnection(dbConnection))
            {
                SqlCommand command = new SqlCommand();
                command.CommandTimeout = 0;
                command.Connection = cnn;
                command.CommandText = insertSql;
                ParametreEkle(command, data);
                cnn.Open();
                sonuc = command.ExecuteNonQuery();
                cnn.Close();
            }
        }
        catch (Exception ex)
        {
            sonuc = 0;
            Log.LogKaydet(ex.Message, 0, EventLogEntryType.Error);
        }
        return sonuc;
    }
    /// <summary>
    /// Inserts each InsertList item in one transaction and records its new identity, so later
    /// items, in this or a later call, can take a parent's id through LastRows. With otoTransaction
    /// true it commits and releases everything; with false it neither commits nor disposes. Returns
    /// the last item's affected count, or 0 after a SqlException.
    /// </summary>
    public int InsertTransaction(List<InsertList> insertList, bool otoTransaction = true)
    {
        int sonuc = 0;
        int ilkIdSayisi = lastInsertRowIds.Count;

        try
        {
            cnn = new SqlConnection(dbConnection);
            cnn.Open();
            tr = cnn.BeginTransaction();
            command = cnn.CreateCommand();
            command.Transaction = tr;
            command.CommandTimeout = 0;

            foreach (var insert in insertList)
            {
                ParametreTemizle(command);

                string sqlKolon = "", sqlValue = "";
                foreach (DictionaryEntry d in insert.Data)
                {
                    sqlKolon += string.Format(" {0},", d.Key.ToString().Replace("@", ""));
                    sqlValue += string.Format(" {0},", d.Key.ToString());
                }
                sqlKolon = sqlKolon.Substring(0, sqlKolon.Length - 1);
                sqlValue = sqlValue.Substring(0, sqlValue.Length - 1);
                // SCOPE_IDENTITY gives the identity made by this insert, read back as column
                // LastId; for a table without an identity column it is NULL.
                string insertSql = string.Format("insert into {0}({1}) values({2}); SELECT SCOPE_IDENTITY() AS LastId;", insert.TableName, sqlKolon, sqlValue);

                command.CommandText = insertSql;

                // An earlier item in this list can feed a later one: item 1 inserts into A and
                // records id 12; if 12 is the highest recorded for A, item 2 with LastRowTable A
                // gets 12 in its LastRows keys. The column list is already built, so such a key
                // must also be in Data.
                if (insert.LastRows != null)
                {
                    if (insert.LastRows.Count > 0)
                    {
                        var lastRow = lastInsertRowIds.OrderByDescending(q => q.LastRowId).FirstOrDefault(q => q.LastTableName == insert.LastRowTable);
                        if (lastRow != null)
                        {
                            foreach (DictionaryEntry item in insert.LastRows) 
                            {
                                insert.Data[item.Key.ToString()] = lastRow.LastRowId;
                            }
                        }
                    }
                }

                ParametreEkle(command, insert.Data);
                DataTable tblRet = new DataTable();
                SqlDataReader reader = command.ExecuteReader();
                tblRet.Load(reader);
                reader.Close();
                // RecordsAffected is read after Close and counts rows changed by the insert; the
                // SELECT does not add to it. Each item overwrites sonuc.
                sonuc = reader.RecordsAffected;

                if (tblRet.Rows.Count > 0)
                {
                    DataRow r = tblRet.Rows[0];

                    // A NULL LastId converts to an empty string and is not recorded.
                    // Convert.ToInt32 on the decimal result throws OverflowException above
                    // Int32.MaxValue, which the SqlException catch does not handle.
                    if (!string.IsNullOrEmpty(Convert.ToString(r["LastId"])))
                    {
                        lastInsertRowIds.Add(new LastInsertRowIdDTO() { LastTableName = insert.TableName, LastRowId = Convert.ToInt32(r["LastId"]) });
                    }
                }
            }
            if (otoTransaction)
            {
                tr.Commit();
            }
        }
        catch (SqlException ex)
        {
            sonuc = 0;
            string err = string.Format("Kayıt Yapılamadı.\nHata:\n{0}", ex.Message);
            Log.LogKaydet(err, 0, EventLogEntryType.Error);
            // The rows of this call are rolled back, so their ids must not be reused.
            lastInsertRowIds.RemoveRange(ilkIdSayisi, lastInsertRowIds.Count - ilkIdSayisi);
            if (tr != null)
            {
                try
                {
                    tr.Rollback();
                }
                catch (SqlException ex2)
                {
                    Console.WriteLine("Transaction rollback failed.");
                    Console.WriteLine("Error: {0}", ex2.ToString());
                }
                finally
                {
                    tr.Dispose();
                }
            }
        }
        finally
        {
            // With otoTransaction false nothing is disposed here, even after the catch above
            // rolled back and disposed tr.
            if (otoTransaction)
            {
                if (command != null)
                {
                    command.Dispose();
                }
                if (tr != null)
                {
                    tr.Dispose();
                }
                if (cnn != null)
                {
                    try
                    {
                        cnn.Close();
                    }
                    catch (SqlException ex2)
                    {
                        Console.WriteLine("Closing connection failed.");
                        Console.WriteLine("Error: {0}", ex2.ToString());
                    }
                    finally
                    {
                        cnn.Dispose();
                    }
                }
            }
        }
        return sonuc;
    }
    /// <summary>
    /// Empties every base table in name order, each delete on its own connection and outside any
    /// transaction. ClearTable's result is ignored, so true means the table list was read, not that
    /// every table was emptied.
    /// </summary>
    public bool ClearDB()
    {
        try
        {
            // The user tables from SQL Server's catalog; any error returns false.
            DataTable tables = GetDataTable("select TABLE_NAME AS NAME from INFORMATION_SCHEMA.TABLES where TABLE_TYPE = 'BASE TABLE' order by TABLE_NAME;");
            foreach (DataRow table in tables.Rows)
            {
                ClearTable(table["NAME"].ToString());
            }
            return true;
        }
        catch
        {
            return false;
        }
    }
    public bool ClearTable(string table)
    {
        try
        {
            // No where clause, so every row goes; any exception from ExecuteNonQuery gives false.
            ExecuteNonQuery(string.Format("delete from {0};", table));
            return true;
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// Adds one parameter per entry, named by the key. A null or empty-string value is sent as
    /// DBNull, so "" becomes NULL, while 0 or false convert to non-empty text and go as given;
    /// AddWithValue takes the SQL type from the value's .NET type.
    /// </summary>
    private void ParametreEkle(SqlCommand cmd, Hashtable parameters)
    {
        foreach (DictionaryEntry parametre in parameters)
        {
            if (string.IsNullOrEmpty(Convert.ToString(parametre.Value)))
                cmd.Parameters.AddWithValue(parametre.Key.ToString(), DBNull.Value);
            else
                cmd.Parameters.AddWithValue(parametre.Key.ToString(), parametre.Value);
        }
    }
    private void ParametreTemizle(SqlCommand cmd)
    {
        cmd.Parameters.Clear();
    }
    /// <summary>
    /// Returns a new table with first's entries, then second's, so second wins on a shared key;
    /// neither input is changed.
    /// </summary>
    public Hashtable UpdateWith(Hashtable first, Hashtable second)
    {
        var newHash = new Hashtable();
        foreach (DictionaryEntry d in first)
        {
            newHash[d.Key] = d.Value;
        }
        foreach (DictionaryEntry d in second)
        {
            newHash[d.Key] = d.Value;
        }
        return newHash;
    }

    public class InsertList
    {
        public string TableName { get; set; }
        public Hashtable Data { get; set; }
        public Hashtable LastRows { get; set; }
        public string LastRowTable { get; set; }
    }
    public class DeleteList
    {
        public string TableName { get; set; }
        public Hashtable Data { get; set; }
    }
    /// <summary>
    /// Data is the set list and Param the where list; LastRows and LastRowTable work as in
    /// InsertList.
    /// </summary>
    public class UpdateList
    {
        public string TableName { get; set; }
        public Hashtable Data { get; set; }
        public Hashtable Param { get; set; }
        public Hashtable LastRows { get; set; }
        public string LastRowTable { get; set; }
    }
    public class LastInsertRowIdDTO
    {
        public string LastTableName { get; set; }
        public long LastRowId { get; set; }
    }
}
