/*
 * Lazily created singleton that owns the app's SQLite database and runs named queries whose SQL
 * comes from the Querys XML resource. On first use it copies the bundled file from streaming
 * assets into persistent storage; if a stored file reports an older version than GameManager's
 * versionToCheck, it copies the bundle to a temp file, moves user settings and scenario progress
 * into it and replaces the stored file. Every query goes through LoadQuery and LoadParameters, and
 * then getSelect or modify runs the command, disposes it and closes the connection, so each call
 * reopens the connection it uses.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using UnityEngine;
using Object = System.Object;

public class GameDBM {

    /// <summary>
    /// Connection to the stored database, used by default for every query.
    /// </summary>
    private SqliteConnection dbconnCurrent;
    /// <summary>
    /// Connection to the temp copy, alive only during an upgrade.
    /// </summary>
    private SqliteConnection dbconnNew;
    private static GameDBM _instance;

    private IDbCommand _command;

    private string dbName;
    private string dbNameAux;
    private string dbAuxPath;
    private string dbPath;
    private string strPath;
    private string filepath;

    private GameDBM() {

        dbName = "ManiobrasRIPAFREE.db";
        dbNameAux = "ManiobrasRIPAFREETemp.db";

        Debug.Log("dbName= " + dbName);
        // dbAuxPath receives the fresh bundle during an upgrade, dbPath is the live file and
        // strPath the bundled source.
        dbAuxPath = Path.Combine(Application.persistentDataPath, dbNameAux);
        dbPath = Path.Combine(Application.persistentDataPath, dbName);
        strPath = Path.Combine(Application.streamingAssetsPath, dbName);
        filepath = dbPath;

        String connDB = string.Empty;

        // New install: with no stored file, the bundle is copied straight to dbPath.
        if (!File.Exists(filepath)) {
            Debug.Log("NUEVA INSTALACION");
            persistDB(dbPath, strPath);
            connDB = "URI=file:" + filepath;
        } else {
            Debug.Log("COMPROBANDO VERSIONES");
            connDB = "URI=file:" + filepath;
            dbconnCurrent = new SqliteConnection(connDB);
            // An upgrade runs only when the required version exceeds the stored one; an equal or
            // newer stored file is kept as is.
            if (GameManager.Instance.versionToCheck > checkDBVersion(dbconnCurrent)) {
                Debug.Log("COMPROBANDO VERSIONES");
                persistDB(dbAuxPath, strPath);
                connDB = "URI=file:" + dbAuxPath;
                dbconnNew = new SqliteConnection(connDB);
                // updateDB reads through dbconnCurrent, the old file, and writes through
                // dbconnNew, so both connections must exist here.
                updateDB(dbPath, dbAuxPath);

                // Both connections are disposed after the file swap; the live connection is
                // recreated below against the replaced file.
                dbconnNew.Dispose();
                dbconnNew = null;

                dbconnCurrent.Dispose();
                dbconnCurrent = null;
                connDB = "URI=file:" + filepath;
            }
        }

        // After an upgrade the disposed old connection is replaced by one to the moved-in file.
        if(dbconnCurrent == null) {
            dbconnCurrent = new SqliteConnection(connDB);
        }
    }

    /// <summary>
    /// The first argument is the destination and the second the source. Loading through WWW lets
    /// the same path work where streaming assets are not plain files; the loop blocks until the
    /// load is done, then the bytes overwrite any file at pathCurrent.
    /// </summary>
    private void persistDB(string pathCurrent, string pathNew) {
        WWW loadDB = new WWW(pathNew);
        while (!loadDB.isDone) { }
        File.WriteAllBytes(pathCurrent, loadDB.bytes);
    }

    /// <summary>
    /// The first access runs the constructor, including any install copy or upgrade.
    /// </summary>
    public static GameDBM Instance {
        get {
            if (_instance == null)
                _instance = new GameDBM();

            return _instance;
        }
    }

    //A partir de ahora puedo desde cualquier sitio llamar a los metodos de esta clase SIN NECESIDAD DE INSTANCIARLA
    // Ejemplo: GameDBM.Instance.consultaA("a","b")

    private int checkDBVersion(SqliteConnection conn) {

        // SQLite integers come back boxed as long, so unboxing needs (long) before narrowing to
        // int; a direct (int) cast would throw. An empty result throws on result[0].
        List<Object[]> result = executeReadQuery("QueryDBVersion", null, conn);

        return (int)(long)result[0][0];
    }

    public List<Object[]> executeReadQuery(string query, List<Parameter> parameters) {
        return executeReadQuery(query, parameters, null);
    }

    /// <summary>
    /// A null conn falls back to the default connection; a closed connection is opened here and
    /// closed again by getSelect.
    /// </summary>
    public List<Object[]> executeReadQuery(string query, List<Parameter> parameters, SqliteConnection conn) {
        if (conn == null) {
            conn = dbconnCurrent;
        }

        if (conn.State == ConnectionState.Closed) {
            conn.Open();
        }

        IDbCommand dbcmd = LoadQuery(query, conn);

        if (parameters != null && parameters.Count > 0) {
            LoadParameters(ref dbcmd, parameters);
        }

        return getSelect(ref dbcmd, conn);
    }

    /// <summary>
    /// Runs raw SQL text on the default connection instead of a named query; returns true only if
    /// at least one row changed.
    /// </summary>
    public bool executeModificationQuery(string query) {
        if (dbconnCurrent.State == ConnectionState.Closed) {
            dbconnCurrent.Open();
        }
        IDbCommand dbcmd = dbconnCurrent.CreateCommand();
        dbcmd.CommandText = query;
        return modify(ref dbcmd, dbconnCurrent);
    }

    public bool executeModificationQuery(string queryName, List<Parameter> parameters) {
        return executeModificationQuery(queryName, parameters, null);
    }

    public bool executeModificationQuery(string queryName, List<Parameter> parameters, SqliteConnection conn) {
        if (conn == null) {
            conn = dbconnCurrent;
        }

        if (conn.State == ConnectionState.Closed) {
            conn.Open();
        }
        IDbCommand dbcmd = LoadQuery(queryName, conn);

        if (parameters != null && parameters.Count > 0) {
            LoadParameters(ref dbcmd, parameters);
        }

        return modify(ref dbcmd, conn);
    }

    /// <summary>
    /// The affected-row count decides the result, so an update that matches no rows returns false;
    /// assigning null through ref also clears the caller's variable.
    /// </summary>
    private bool modify(ref IDbCommand dbcmd, SqliteConnection conn) {
        int result = dbcmd.ExecuteNonQuery();
        dbcmd.Dispose();
        dbcmd = null;
        conn.Close();
        return result > 0;
    }

    /// <summary>
    /// Copies user state from the old database into the freshly bundled one through dbconnNew, then
    /// replaces the old file with the new one; only the first user row is carried over.
    /// </summary>
    private void updateDB(string pathCurrent, string pathNew) {
        Debug.Log("ACTUALIZANDO USER");
        //USER SETTINGS
        List<object[]> userList = executeReadQuery("QueryUserSettings", null);

        UserSettings userSettings = new UserSettings();
        userSettings.IdUser = (int)(long)userList[0][0];
        userSettings.Language = (Languages)(long)userList[0][1];
        userSettings.RecommendedByCentre = (long)userList[0][2] == 1;
        userSettings.AppRated = (long)userList[0][3] == 1;
        userSettings.RunQty = (int)(long)userList[0][4];
        userSettings.Quality = new Quality((int)(long)userList[0][5]);
        userSettings.FirstTimeView = (long)userList[0][6] == 1;

        // Column positions read here: 0 id, 1 language, 2 recommended flag, 3 rated flag, 4 run
        // count, 5 quality, 6 first-time-view flag; each value is bound as a string.
        List<Parameter> parameters = new List<Parameter>();
        Parameter parameter = new Parameter("IDLANGUAGE", ((long)userList[0][1]).ToString());
        parameters.Add(parameter);
        parameter = new Parameter("RECOMMENDEDBYCENTRE", ((long)userList[0][2]).ToString());
        parameters.Add(parameter);
        parameter = new Parameter("APPRATED", ((long)userList[0][3]).ToString());
        parameters.Add(parameter);
        parameter = new Parameter("RUNQTY", ((long)userList[0][4]).ToString());
        parameters.Add(parameter);
        parameter = new Parameter("IDUSER", ((long)userList[0][0]).ToString());
        parameters.Add(parameter);
        parameter = new Parameter("IDQUALITY", ((long)userList[0][5]).ToString());
        parameters.Add(parameter);
        parameter = new Parameter("FIRSTTIMEVIEW", ((long)userList[0][6]).ToString());
        parameters.Add(parameter);
        executeModificationQuery("QueryUpdateUserSettings", parameters, dbconnNew);
        parameters.Clear();

        //SCENARIOS

        parameter = new Parameter("IDLANGUAGE", ((int)userSettings.Language).ToString());
        parameters.Add(parameter);
        List<object[]> scenarioRows = executeReadQuery("QueryGetAllScenarios", parameters);

        // For each scenario row, columns 5, 0, 6 and 8 are written into the new database, carrying
        // completion across under the row's id, type and boat.
        foreach (object[] scenarioRow in scenarioRows) {
            parameters.Clear();
            parameter = new Parameter("COMPLETED", ((long)scenarioRow[5]).ToString());
            parameters.Add(parameter);
            parameter = new Parameter("IDSCENARIO", ((long)scenarioRow[0]).ToString());
            parameters.Add(parameter);
            parameter = new Parameter("IDSCENARIOTYPE", ((long)scenarioRow[6]).ToString());
            parameters.Add(parameter);
            parameter = new Parameter("IDBOAT", ((long)scenarioRow[8]).ToString());
            parameters.Add(parameter);

            executeModificationQuery("QueryUpdateScenario", parameters, dbconnNew);
        }

        Debug.Log("DATOS TRANSFERIDOS");
        // The old file is deleted first because File.Move throws when the destination already
        // exists.
        File.Delete(pathCurrent);
        File.Move(pathNew, pathCurrent);
    }

    /// <summary>
    /// Each row becomes an object array of the reader's raw values in column order; reader, command
    /// and connection are then closed, so the next query reopens the connection.
    /// </summary>
    private List<Object[]> getSelect(ref IDbCommand dbcmd, SqliteConnection conn) {
        IDataReader reader = dbcmd.ExecuteReader();
        List<Object[]> results = new List<Object[]>();

        while (reader.Read()) {

            Object[] csvEntry = new Object[reader.FieldCount];
            reader.GetValues(csvEntry);

            results.Add(csvEntry);
        }

        reader.Close();
        reader = null;

        dbcmd.Dispose();
        dbcmd = null;

        conn.Close();
        return results;
    }

    public IDbCommand LoadQuery(String idQuery, SqliteConnection conn) {
        Debug.Log("GameDBM LoadQuery");
        IDbCommand dbcmd = conn.CreateCommand();
        dbcmd.CommandText = getQuery(idQuery);
        return dbcmd;
    }

    /// <summary>
    /// Loads and parses the Querys resource on every call, then selects the Query element whose id
    /// attribute equals idQuery; no match returns an empty string, and a missing resource makes
    /// textXml null so the next line throws.
    /// </summary>
    private string getQuery(string idQuery) {

        Debug.Log("======================================== GameDBM getQuery ===============================================");
        Debug.Log("idQuery => " + idQuery);
        
        string sqlQuery = string.Empty;
        Debug.Log("BEFORE textXml");
        TextAsset textXml = (TextAsset)Resources.Load("Querys", typeof(TextAsset));
        Debug.Log("AFTER textXml ====> " + textXml.name);

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(textXml.text);
        Debug.Log("BEFORE xpath");
        string xpath = string.Format("/Querys/Query[@id='{0}']", idQuery);
        Debug.Log("AFTER xpath");
        XmlNode node = doc.SelectSingleNode(xpath);
        if (node != null) {
            sqlQuery = node.InnerText;
        }
        Debug.Log("BEFORE RETURN");
        Debug.Log("sqlQuery => " + sqlQuery);
        return sqlQuery;
    }

    /// <summary>
    /// Every value is bound as a string, because Parameter holds only strings.
    /// </summary>
    public void LoadParameter(ref IDbCommand dbcmd, String parameter, String value) {
        IDbDataParameter dbparam = dbcmd.CreateParameter();
        dbparam.ParameterName = parameter;
        dbparam.Value = value;
        dbcmd.Parameters.Add(dbparam);
    }

    /// <summary>
    /// Adds the parameters in list order, each under its own name.
    /// </summary>
    public void LoadParameters(ref IDbCommand dbcmd, List<Parameter> parameters) {
        foreach (Parameter param in parameters) {
            LoadParameter(ref dbcmd, param.Name, param.Value);
        }
    }
}
