/*
 * Wraps one SQLite connection to a local database file: the constructor resolves the file path
 * and, unless init is false, opens the connection at once. Every table method goes through the
 * shared _connection, so with init false Connect must be called first or those calls fail on a
 * null connection. Derived classes can override the virtual table methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SQLite4Unity3d;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class SqliteOPBase
{
    private string dbName = "jh.db";

    public string filepath = "";
    private SQLiteConnection connection;

    public SqliteOPBase(bool init = true)
    {
        Init(dbName, init);
    }

    public SQLiteConnection _connection
    {
        get => connection;
        set => connection = value;
    }

    /// <summary>
    ///     初始化路径与连接
    /// </summary>
    private void Init(string databaseName, bool init)
    {
        SetPath(databaseName);
        if (!init)
        {
            return;
        }

        Connect();
    }

    /// <summary>
    ///     路径赋值
    /// </summary>
    private void SetPath(string databaseName)
    {
        filepath = Util.GetDirectory(Util.Directory_Db, "common") + dbName;
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the path is replaced with one under persistentDataPath, dropping the
            // directory chosen above.
            filepath = string.Format("{0}/{1}", Application.persistentDataPath, dbName);
        }

    }

    /// <summary>
    ///     连接创建
    /// </summary>
    public void Connect()
    {
        // Each call builds a new connection and overwrites the stored one.
        _connection = new SQLiteConnection(filepath, false);

        GUIConsole.Instance.HandleLog("database...Init..." + filepath, filepath, LogType.Log);

    }

    /// <summary>
    ///     检查数据库文件是否存在
    /// </summary>
    /// <returns></returns>
    /// 
    public bool CheckDatabaseHas()
    {
        // Any exception from the existence check is swallowed, so an unreadable path reports false
        // just like a missing file.
        try
        {
            if (File.Exists(filepath))
            {
                return true;
            }
        }
        catch (Exception ex)
        {
        }

        return false;
    }
    /// <summary>
    /// 创建表,并初始化表格数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public virtual void CreatTable<T>(List<T> enity = null)
    {
        // Dropping first discards any existing rows of T, so the table is rebuilt empty and then
        // filled from enity when one is given.
        _connection.DropTable<T>();
        _connection.CreateTable<T>(CreateFlags.None);
        if (enity != null)
        {
            _connection.InsertAll(enity);
        }
    }


    /// <summary>
    ///     数据插入
    /// </summary>
    /// <param name="data"></param>
    /// <typeparam name="T"></typeparam>
    /// 
    public virtual void InsertTable<T>(T data)
    {
        _connection.Insert(data);
    }

    /// <summary>
    ///     更新表
    /// </summary>
    /// <param name="data"></param>
    /// <typeparam name="T"></typeparam>
    public virtual void UpdateTable<T>(T data)
    {
        _connection.Update(data);
    }

    /// <summary>
    ///     获取数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public virtual IEnumerable<T> GetTabeleS<T>() where T : new()
    {
        // Returns the query object itself; rows are read only when the result is enumerated.
        return _connection.Table<T>(); //查询表中的所有数据
    }

    public virtual void OnUpdate()
    {
        _connection.Commit();
    }
}
