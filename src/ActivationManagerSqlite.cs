/*
 * Keeps activation and registration records for products in a SQLite table named act inside the
 * persistence database, and activation timestamps keyed by activation code in a table named
 * acttimestamp inside a second database; PathManager supplies both paths. Each query method opens
 * its own connection, runs one statement and closes it again, so no connection or other mutable
 * state is kept between calls. Rows of act are read by position: 0 id, 1 product code, 2
 * activation code, 3 activation timestamp, 4 registration timestamp. An empty timestamp means not
 * yet activated or not yet registered. RegistrationDataTable turns these rows into flags and a
 * two-year update expiry, and the expiry checks and the pruning of expired entries all iterate
 * over that table.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using System.IO;

namespace obvalor
{
	internal class ActivationManagerSqlite
	{
		/// <summary>
		/// Table used by every act-table query; the acttimestamp methods name their own table
		/// directly in their SQL.
		/// </summary>
		const string tableName = "act";
		
	/// <summary>
	/// Returns an already opened connection to the persistence database, and the caller is
	/// responsible for closing it; every method here closes it after its single command.
	/// </summary>
	public SQLiteConnection Connect()
	{
		SQLiteConnection conn = new SQLiteConnection(string.Format
			("Data Source={0};Version=3;", PathManager.SharedInstance().PathToPersistenceDatabase));
		conn.Open();
		return(conn);
	}
	
	/// <summary>
	/// Collects every activation code ordered by product code, with duplicates kept and an empty
	/// list when the table is empty.
	/// </summary>
	public ArrayList ValidActivationCodes()
	{
		ArrayList listOfValidActivationCodes = new ArrayList();
		
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = string.Format("select actcode from {0} order by productcode",tableName);
		SQLiteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) {
			string actCode = reader.GetString(0);
			listOfValidActivationCodes.Add(actCode);
		}
		theConn.Close();
		return(listOfValidActivationCodes);
	}
	
	/// <summary>
	/// Turns the list into a lookup where each code maps to true, so a code stored twice just
	/// writes the same key again.
	/// </summary>
	public Dictionary<string,bool> ValidActivationCodesDictionary()
	{
		ArrayList listOfValidActivationCodes = ValidActivationCodes();
		Dictionary<string,bool> d = new Dictionary<string, bool>();
		foreach (string actcode in listOfValidActivationCodes) {
			d[actcode] = true;
		}
		return(d);
	}
	
	
	/// <summary>
	/// Runs the same query against a database file chosen by the caller; because File.Exists is
	/// checked first, a missing path returns an empty list without opening anything.
	/// </summary>
	public ArrayList ValidActivationCodesFromPersistenceDatabaseAtPath(string dbpath)
	{
		ArrayList listOfValidActivationCodes = new ArrayList();
		
		if (File.Exists(dbpath)) {
			
			SQLiteConnection theConn = new SQLiteConnection(string.Format
				("Data Source={0};Version=3;", dbpath));
			theConn.Open();
			
			SQLiteCommand cmd = theConn.CreateCommand();
			cmd.CommandText = string.Format("select actcode from {0} order by productcode",tableName);
			SQLiteDataReader reader = cmd.ExecuteReader();
			while (reader.Read()) {
				
				string actCode = reader.GetString(0);
				listOfValidActivationCodes.Add(actCode);
			}
			theConn.Close();
		}
		return(listOfValidActivationCodes);
	}
	
	/// <summary>
	/// Reads whole rows from a database at a given path into ActivationEntry objects, skipping the
	/// id in column 0; AddActivationEntry writes the same four fields, so an entry read here can be
	/// inserted into the shared database.
	/// </summary>
	public ArrayList ActivationEntriesFromPersistenceDatabaseAtPath(string dbpath)
	{
		ArrayList listOfActivationEntries = new ArrayList();
		
		if (File.Exists(dbpath)) {
			
			SQLiteConnection theConn = new SQLiteConnection(string.Format
				("Data Source={0};Version=3;", dbpath));
			theConn.Open();
			
			SQLiteCommand cmd = theConn.CreateCommand();
			cmd.CommandText = string.Format("select * from {0} order by productcode",tableName);
			SQLiteDataReader reader = cmd.ExecuteReader();
			while (reader.Read()) {
				
				string productCode = reader.GetString(1);
				string actCode = reader.GetString(2);
				string activationTimestamp = reader.GetString(3);
				string registrationTimestamp = reader.GetString(4);
				
				ActivationEntry ae = new ActivationEntry();
				ae.ProductCode = productCode;
				ae.ActCode = actCode;
				ae.ActTimeStamp = activationTimestamp;
				ae.RegTimeStamp = registrationTimestamp;
				
				listOfActivationEntries.Add(ae);
			}
			theConn.Close();
		}
		return(listOfActivationEntries);
	}
	
	/// <summary>
	/// Returns true if any row for the product has a non-empty activation timestamp; with several
	/// rows one activated row is enough, and no matching row gives false.
	/// </summary>
	public bool ProductHasBeenActivated(string productCode)
	{
		bool productHasBeenActivated = false;
		
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = string.Format("select acttimestamp from {0} where productcode=@productcode",tableName);
		
		SQLiteParameter param = new SQLiteParameter("@productcode",DbType.String);
		param.Value = productCode;
		cmd.Parameters.Add(param);
		SQLiteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) {
			string acttimestamp = reader.GetString(0);
			if (acttimestamp.Length > 0) {
				productHasBeenActivated = true;
			}
		}
		theConn.Close();
		return(productHasBeenActivated);
	}
	
	public bool ProductHasBeenRegistered(string productCode)
	{
		bool productHasBeenRegistered = false;
		
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = string.Format("select regtimestamp from {0} where productcode=@productcode",tableName);
		
		SQLiteParameter param = new SQLiteParameter("@productcode",DbType.String);
		param.Value = productCode;
		cmd.Parameters.Add(param);
		
		SQLiteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) {
			// Convert.ToString turns a database NULL into an empty string, so a NULL registration
			// timestamp counts as unregistered instead of failing as GetString would.
			string regtimestamp = Convert.ToString(reader.GetValue(0));
			if (regtimestamp.Length > 0) {
				productHasBeenRegistered = true;
			}
		}
		theConn.Close();
		return(productHasBeenRegistered);
	}
	
	/// <summary>
	/// Lists the product code of each activated row; there is no ORDER BY, so the order is whatever
	/// SQLite returns.
	/// </summary>
	public ArrayList ProductCodesOfActivatedProducts()
	{
		ArrayList productCodeArrayList = new ArrayList();
		
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = string.Format("select productcode from {0} where length(acttimestamp)>0",tableName);
		
		SQLiteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) {
			string productCode = reader.GetString(0);
			productCodeArrayList.Add(productCode);
		}
		theConn.Close();
		return(productCodeArrayList);
	}
	
	/// <summary>
	/// Adds a new row with the id left to the database and an empty registration column, which is
	/// the marker AddRegistrationForProductWithActCode_RegistrationTimeStamp later looks for; it
	/// always returns true, and a failing insert throws.
	/// </summary>
	public bool AddActivationForProduct(string productCode, string actCode)
	{
		DateTime currentDateTime = DateTime.Now;
		
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = string.Format("insert into {0} values (null,@productcode,@actcode,@acttimestamp,'')",tableName);
		
		SQLiteParameter param = new SQLiteParameter("@productcode",DbType.String);
		param.Value = productCode;
		cmd.Parameters.Add(param);
		
		SQLiteParameter param2 = new SQLiteParameter("@actcode",DbType.String);
		param2.Value = actCode;
		cmd.Parameters.Add(param2);
		
		// when the activation code was used to restore activated status
		// activiation day is a standin
		SQLiteParameter param3 = new SQLiteParameter("@acttimestamp",DbType.String);
		// Stored as short date text in the current culture; any non-empty text counts as
		// activated, and the value is never parsed.
		param3.Value = "" + currentDateTime.ToShortDateString();
		cmd.Parameters.Add(param3);
		
		cmd.ExecuteNonQuery();
		theConn.Close();
		
		return(true);
	}
	
	/// <summary>
	/// Inserts all four fields exactly as given, with nothing defaulted, so an entry with an empty
	/// ActTimeStamp is stored as not activated.
	/// </summary>
	public bool AddActivationEntry(ActivationEntry activationEntry)
	{
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = string.Format("insert into {0} values (null,@productcode,@actcode,@acttimestamp,@regtimestamp)",tableName);
		
		SQLiteParameter param = new SQLiteParameter("@productcode",DbType.String);
		param.Value = activationEntry.ProductCode;
		cmd.Parameters.Add(param);
		
		SQLiteParameter param2 = new SQLiteParameter("@actcode",DbType.String);
		param2.Value = activationEntry.ActCode;
		cmd.Parameters.Add(param2);
		
		SQLiteParameter param3 = new SQLiteParameter("@acttimestamp",DbType.String);
		param3.Value = activationEntry.ActTimeStamp;
		cmd.Parameters.Add(param3);
		
		SQLiteParameter param4 = new SQLiteParameter("@regtimestamp",DbType.String);
		param4.Value = activationEntry.RegTimeStamp;
		cmd.Parameters.Add(param4);
		
		cmd.ExecuteNonQuery();
		theConn.Close();
		
		return(true);
	}
	
	public bool AddRegistrationForProductWithActCode_RegistrationTimeStamp(string actCode, string regtimestamp)
	{
		// A null or empty timestamp is replaced with today's short date in the current culture,
		// the same form DateTime.Parse reads back in DateFromRegistrationTimestamp.
		if ((regtimestamp == null) || (regtimestamp.Length == 0)) {
			regtimestamp = DateTime.Now.ToShortDateString();
		}
		
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		// The length(regtimestamp)=0 condition only fills rows that have no registration yet, so
		// calling again keeps the first date; if no row matches nothing changes and true is still
		// returned.
		cmd.CommandText = string.Format("update {0} set regtimestamp=@regtimestamp where actcode=@actcode and length(regtimestamp)=0",tableName);
		
		SQLiteParameter param = new SQLiteParameter("@regtimestamp",DbType.String);
		param.Value = regtimestamp;
		cmd.Parameters.Add(param);
		
		SQLiteParameter param2 = new SQLiteParameter("@actcode",DbType.String);
		param2.Value = actCode;
		cmd.Parameters.Add(param2);
		
		cmd.ExecuteNonQuery();
		theConn.Close();
		
		return(true);
	}
	
	public void ZapObsoleteActivationCodes(string yearStem)
	{
		SQLiteConnection theConn = Connect();
		System.Data.Common.DbCommand cmd = (System.Data.Common.DbCommand)theConn.CreateCommand();
		cmd.CommandText = string.Format("delete from {0} where productcode LIKE @yearstem",tableName);
		
		SQLiteParameter param = new SQLiteParameter("@yearstem",DbType.String);
		// The wildcards on both sides match the stem anywhere in the product code, and % or _
		// inside yearStem also act as wildcards; an empty or null stem becomes %% and deletes
		// every row.
		param.Value = "%" + yearStem + "%";
		cmd.Parameters.Add(param);
		
		cmd.ExecuteNonQuery();
		theConn.Close();
	}
	
	// zap activation entries whose registration has expired
	public void ZapExpiredActivationCodes()
	{
		DateTime currentDateTime = DateTime.Now;
		DataTable dt = RegistrationDataTable();
		foreach (DataRow dr in dt.Rows) {
			string updatesUntil = dr["updatesUntil"] as string;
			// Only registered rows carry a non-empty updatesUntil, since RegistrationDataTable
			// sets it to "" and leaves updatesUntilDate unset otherwise; this check keeps those
			// rows from being converted or deleted.
			bool updatesAreIntact = updatesUntil.Length > 0;
			if (updatesAreIntact) {
				DateTime _updatesUntilDate = Convert.ToDateTime(dr["updatesUntilDate"]);
				if (_updatesUntilDate < currentDateTime) {
					Console.WriteLine(string.Format("{0} expired",updatesUntil));
					string actCode = dr["actCode"] as string;
					// Deletes by activation code, so every row sharing that code goes; the
					// DataTable was filled beforehand, so deleting inside the loop does not
					// disturb the iteration.
					DeleteEntryWithActCode(actCode);
				}
			}
		}
	}
	
	/// <summary>
	/// Removes all rows with this activation code, not just the first one.
	/// </summary>
	public void DeleteEntryWithActCode(string actCode)
	{
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = string.Format("delete from {0} where actcode=@actcode",tableName);
		
		SQLiteParameter param = new SQLiteParameter("@actcode",DbType.String);
		param.Value = actCode;
		cmd.Parameters.Add(param);
		
		cmd.ExecuteNonQuery();
		theConn.Close();
	}
	
	/// <summary>
	/// Deletes every row from act while leaving the table itself in place.
	/// </summary>
	public void Zap()
	{
		SQLiteConnection theConn = Connect();
		System.Data.Common.DbCommand cmd = (System.Data.Common.DbCommand)theConn.CreateCommand();
		cmd.CommandText = string.Format("delete from {0}",tableName);
		cmd.ExecuteNonQuery();
		theConn.Close();
	}
	
	// helper method
	public ArrayList Dump()
	{
		// Each string holds the id, product code and activation code, each followed by a tab, so
		// the string ends with a tab; timestamps are omitted.
		ArrayList d = new ArrayList();
		
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = string.Format("select * from {0}",tableName);
		SQLiteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) {
			StringBuilder sb = new StringBuilder();
			
			int thePos = reader.GetInt16(0);
			sb.Append(thePos);
			sb.Append("\t");
			string productCode = reader.GetString(1);
			sb.Append(productCode);
			sb.Append("\t");
			string actCode = reader.GetString(2);
			sb.Append(actCode);
			sb.Append("\t");
			
			d.Add(sb.ToString());
		}
		theConn.Close();
		return(d);
	}

	// good for the display of registration info
	public DataTable RegistrationDataTable()
	{
		// Builds one DataRow per stored entry, ordered by product code; unregistered rows keep
		// DBNull in updatesUntilDate and an empty updatesUntil.
		DataTable registrationDataTable = new DataTable();
		registrationDataTable.Columns.Add("id",typeof(int));
		registrationDataTable.Columns.Add("productCode",typeof(String));
		registrationDataTable.Columns.Add("actCode",typeof(String));
		registrationDataTable.Columns.Add("productIsActivated",typeof(bool));
		registrationDataTable.Columns.Add("productIsRegistered",typeof(bool));
		registrationDataTable.Columns.Add("updatesUntilDate",typeof(DateTime));
		registrationDataTable.Columns.Add("updatesUntil",typeof(String));
		
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = string.Format("select * from {0} order by productcode",tableName);
		SQLiteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) {
			DataRow nonPriceDataRow = registrationDataTable.NewRow();

			int thePos = reader.GetInt16(0);
			nonPriceDataRow["id"] = thePos;
			
			string productCode = reader.GetString(1);
			nonPriceDataRow["productCode"] = productCode;
			
			string actCode = reader.GetString(2);
			nonPriceDataRow["actCode"] = actCode;
			
			string actTimstamp = reader.GetString(3);
			// Activation is judged only by the timestamp text being non-empty; the text is not
			// parsed here.
			bool productIsActivated = (actTimstamp.Length > 0) ? true : false;
			nonPriceDataRow["productIsActivated"] = productIsActivated;
			
			string registrationTimestamp = reader.GetString(4);
			// Set to "" before the registration check so every row has a string here, which
			// ZapExpiredActivationCodes depends on when it reads the column with as string.
			nonPriceDataRow["updatesUntil"] = "";
			bool productIsRegistered = (registrationTimestamp.Length > 0) ? true : false;
			nonPriceDataRow["productIsRegistered"] = productIsRegistered;
			if (registrationTimestamp.Length > 0) {
				// The registration text is parsed and moved two years ahead; the result is stored
				// once as a DateTime for comparisons and once as short date text for display.
				DateTime _dateOfLastAllowedUpdate = DateOfLastAllowedUpdate(registrationTimestamp);
				nonPriceDataRow["updatesUntilDate"] = _dateOfLastAllowedUpdate;
				string dateStamp = _dateOfLastAllowedUpdate.ToShortDateString();
				nonPriceDataRow["updatesUntil"] = dateStamp;
			}
			
			registrationDataTable.Rows.Add(nonPriceDataRow);
		}
		theConn.Close();
		return(registrationDataTable);
	}
	
	/// <summary>
	/// Gives the same month and day two years after registration; text that DateTime.Parse cannot
	/// read in the current culture throws FormatException.
	/// </summary>
	public DateTime DateOfLastAllowedUpdate(string regTimestamp)
	{
		DateTime d = DateFromRegistrationTimestamp(regTimestamp).AddYears(2);
		return(d);
	}
	
	public DateTime DateFromRegistrationTimestamp(string regTimestamp)
	{
		DateTime updateDate = DateTime.Parse(regTimestamp);
		return(updateDate);
	}
	
	/// <summary>
	/// If several rows share the product code, the last one read wins; no match returns "".
	/// </summary>
	public string ActCodeForProductCode(string productCode)
	{
		string actCode = "";
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = string.Format("select actcode from {0} where productcode=@productcode",tableName);
		
		SQLiteParameter param = new SQLiteParameter("@productcode",DbType.String);
		param.Value = productCode;
		cmd.Parameters.Add(param);
		
		SQLiteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) {
			actCode = reader.GetString(0);
		}
		theConn.Close();
		return(actCode);
	}
	
	public int NumberOfActivatedProducts()
	{
		int numberOfActivatedProducts = 0;
		
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		// Counts activated rows rather than distinct products, and count(productcode) ignores rows
		// whose product code is NULL.
		cmd.CommandText = string.Format("select count(productcode) from {0} where length(acttimestamp)>0",tableName);
		SQLiteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) {
			numberOfActivatedProducts = reader.GetInt16(0);
		}
		theConn.Close();
		return(numberOfActivatedProducts);
	}
	
	public int NumberOfRegisteredProducts()
	{
		int numberOfRegisteredProducts = 0;
		
		SQLiteConnection theConn = Connect();
		SQLiteCommand cmd = theConn.CreateCommand();
		// Same row count as NumberOfActivatedProducts, but using a non-empty registration
		// timestamp as the test.
		cmd.CommandText = string.Format("select count(productcode) from {0} where length(regtimestamp)>0",tableName);
		SQLiteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) {
			numberOfRegisteredProducts = reader.GetInt16(0);
		}
		theConn.Close();
		return(numberOfRegisteredProducts);
	}
	
	public bool UnregisteredProductsExist()
	{
		bool unregisteredProductsExist = false;
		// Compares two separate counts, each with its own connection; for example, 3 activated and
		// 2 registered gives true, while registered rows that are not activated lower the margin.
		if (NumberOfActivatedProducts() > NumberOfRegisteredProducts()) {
			unregisteredProductsExist = true;
		}
		return(unregisteredProductsExist);
	}
	
	public bool AllProductsPastExpiry()
	{
		// Starts at true and becomes false on any row whose expiry is still ahead, so an empty
		// table reports true.
		bool allProductsPastExpiry = true;
		DateTime currentDateTime = DateTime.Now;
		DataTable dt = RegistrationDataTable();
		foreach (DataRow dr in dt.Rows) {
			DateTime _updatesUntilDate = Convert.ToDateTime(dr["updatesUntilDate"]);
			if (_updatesUntilDate > currentDateTime) {
				allProductsPastExpiry = false;
			}
		}
		return(allProductsPastExpiry);
	}
	
	public bool SomeProductsPastExpiry()
	{
		// Starts at false and becomes true on any row whose expiry has passed, so an empty table
		// reports false and a row with expiry exactly now counts for neither check.
		bool someProductsPastExpiry = false;
		DateTime currentDateTime = DateTime.Now;
		DataTable dt = RegistrationDataTable();
		foreach (DataRow dr in dt.Rows) {
			DateTime _updatesUntilDate = Convert.ToDateTime(dr["updatesUntilDate"]);
			if (_updatesUntilDate < currentDateTime) {
				someProductsPastExpiry = true;
			}
		}
		return(someProductsPastExpiry);
	
	}
	
	#region --> actcode, acttimestamp db support
	
	/// <summary>
	/// Writes to the separate timestamp database in fixed yyyy-MM-dd form, unlike the
	/// culture-dependent short dates in act; it does not check for an existing row, which
	/// ActTimestampForActCodeAlreadyExists can do first.
	/// </summary>
	public bool AddActivationTimestampForActCode(string actCode)
	{
		DateTime currentDateTime = DateTime.Now;
		
		SQLiteConnection theConn = new SQLiteConnection(string.Format("Data Source={0};Version=3;",
			PathManager.SharedInstance().PathToActTimestampDatabase));
		theConn.Open();
		SQLiteCommand cmd = theConn.CreateCommand();
		cmd.CommandText = "insert into " + "acttimestamp" + " values (null,@actcode,@acttimestamp)";
		
		SQLiteParameter param = new SQLiteParameter("@actcode",DbType.String);
		param.Value = actCode;
		cmd.Parameters.Add(param);
		
		// when the activation code was used to restore activated status
		// activiation day is a standin
		SQLiteParameter param2 = new SQLiteParameter("@acttimestamp",DbType.String);
		param2.Value = "" + currentDateTime.ToString("yyyy-MM-dd");
		cmd.Parameters.Add(param2);
		
		cmd.ExecuteNonQuery();
		theConn.Close();
		
		return( true );
	}
	
	/// <summary>
	/// Returns the timestamp stored for the code, with the last row read winning when there are
	/// duplicates; no match returns "".
	/// </summary>
	public string ActTimestampForActCode(string actCode)
	{
		string actTimestamp = "";

		SQLiteConnection theConn = new SQLiteConnection(string.Format("Data Source={0};Version=3;",
			PathManager.SharedInstance().PathToActTimestampDatabase));
		theConn.Open();
		SQLiteCommand cmd = theConn.CreateCommand();
		string commandStatement = "select acttimestamp from acttimestamp where actcode=@actcode";
		cmd.CommandText = commandStatement;

		SQLiteParameter param = new SQLiteParameter("@actcode",DbType.String);
		param.Value = actCode;
		cmd.Parameters.Add(param);

		SQLiteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) {
			actTimestamp = reader.GetString(0);
		}
		theConn.Close();
		
		return(actTimestamp);
	}
	
	/// <summary>
	/// Empties the acttimestamp table in the timestamp database and leaves act untouched.
	/// </summary>
	public void ZapActTimestampDb()
	{
		SQLiteConnection theConn = new SQLiteConnection(string.Format("Data Source={0};Version=3;",
			PathManager.SharedInstance().PathToActTimestampDatabase));
		theConn.Open();
		System.Data.Common.DbCommand cmd = (System.Data.Common.DbCommand)theConn.CreateCommand();
		cmd.CommandText = "delete from " + "acttimestamp";
		cmd.ExecuteNonQuery();
		theConn.Close();
	}
	
	/// <summary>
	/// True only when a non-empty timestamp is stored for this code.
	/// </summary>
	public bool ActTimestampForActCodeAlreadyExists(string actCode)
	{
		bool actTimestampForActCodeAlreadyExists = false;
		if (ActTimestampForActCode(actCode).Length > 0) {
			actTimestampForActCodeAlreadyExists = true;
		}
		return(actTimestampForActCodeAlreadyExists);
	}

	#endregion

	
	#region --> singleton implementation
	
	/// <summary>
	/// Private, so callers must use SharedInstance.
	/// </summary>
	private ActivationManagerSqlite ()
	{
		
	}

	/// <summary>
	/// Created once when the class is first initialized; the class has no instance fields, so
	/// sharing it shares only the database files.
	/// </summary>
	private static readonly ActivationManagerSqlite instance = new ActivationManagerSqlite ();

	public static ActivationManagerSqlite SharedInstance ()
	{
		return instance;
	}

	#endregion
	}
}
