/*
 * Callback given a failed update query and its exception; the example handler logs them and
 * returns true.
 */
using System;

namespace Eve.Data
{
	public delegate bool UpdateExceptionHandler(string query, Exception e);
}
