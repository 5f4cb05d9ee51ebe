/*
 * Reads AgregateDispatchSummary rows through the Database, either all of them or those for one
 * route, and inserts new ones.
 */
using System;
using System.Collections.Generic;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.Storage;

namespace Garrafen.Core.Dispatch
{
	public class DispatchSummaryRepository
	{
		private readonly Database _database;

		public DispatchSummaryRepository(Database database)
		{
			_database = database;
		}

		public List<AgregateDispatchSummary> GetAll()
		{
			var result = _database.GetAll<AgregateDispatchSummary>();
			return result;
		}

		public List<AgregateDispatchSummary> GetAllForRoute(Guid routeId)
		{
			// The route id is bound to the ? parameter as its string form.
			var result = _database.Query<AgregateDispatchSummary>("select * from AgregateDispatchSummary where RouteId= ?", routeId.ToString());
			return result;
		}

		public void Save(AgregateDispatchSummary dispatch)
		{
			// Save only inserts; this class has no update path.
			_database.Insert(dispatch);
		}
	}
}
