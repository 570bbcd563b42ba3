/*
 * Data-access plugin that uses its data layer only to run scalar SQL and return one value. The
 * formula overload builds a SELECT around an expression under a lock on the instance. The
 * parameterised overload runs caller-supplied SQL with a parameter list. The entity methods
 * required by the base class throw NotImplementedException, and the index methods do nothing.
 */
#region Using Statements

using System.Data;
using System.Data.Common;
using System.Threading;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;

#endregion

namespace NorreRex.Persist.Plugins.DAOs
{
	public class ServerMathDAO : AbstractPluggableDAO<Client>
	{
		#region Constructors
		public ServerMathDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
			: base(_connectionManager, _dbConfig, "Math", true) { }
		#endregion

		#region Methods
		/// <summary>
		/// Wraps the expression in a single-column query, so "2*3" becomes "SELECT (2*3) as Value",
		/// and returns the scalar the database computes; the lock serialises calls made on the same
		/// instance.
		/// </summary>
		public object GetMathValue<T>(string _formula)
		{
			try
			{
				Monitor.Enter(this);

				string strSQL = string.Format("SELECT ({0}) as Value", _formula);
				return this.DataLayer.GetScalarValue(strSQL);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Replaces each non-breaking space (char 160) with a normal space before the SQL is
		/// executed.
		/// </summary>
		public object GetMathValue(string _sql, DBParameterList _pl)
		{
			return DataLayer.GetScalarValue(_sql.Replace((char)160, ' '), _pl);
		}
		#endregion

		public override Client Populate(DataRow _dr)
		{
			throw new System.NotImplementedException();
		}

		public override int Persist(IDbTransaction _transaction, Client _entity)
		{
			throw new System.NotImplementedException();
		}

		public override Client Get(int _id)
		{
			throw new System.NotImplementedException();
		}

		public override Client Get(IDbTransaction _transaction, int _id)
		{
			throw new System.NotImplementedException();
		}

		public override Client GetNewItem()
		{
			throw new System.NotImplementedException();
		}

		public override void CreateIndexes()
		{
		}

		public override void DropIndexes()
		{
		}
	}
}
