using System.Xml;
using System;
using System.Globalization;

namespace Eve.API
{
	/// <summary>
	/// Wallet transaction data structure
	/// </summary>
	[Serializable]
	public class WalletTransaction
	{
		#region Private Variables
		private DateTime date;
		private int transactionId;
		private int quantity;
		/// <summary>
		/// The NameId fields are created here so the constructor can fill Name and Id without
		/// allocating them.
		/// </summary>
		private NameId type = new NameId();
		private double price;
		private NameId client = new NameId();
		private NameId character = new NameId();
		private NameId station = new NameId();
		private String transactionType;
		#endregion
		#region Public Accessors
		/// <summary>
		/// Date and Time of transaction
		/// </summary>
		public DateTime DateTime { get { return date; } }

		/// <summary>
		/// Transaction id
		/// </summary>
		public int TransactionId { get { return transactionId; } }

		/// <summary>
		/// Quantity of items moved
		/// </summary>
		public int Quantity { get { return quantity; } }

		/// <summary>
		/// Name and id of item moved
		/// </summary>
		public NameId Type { get { return type; } }

		/// <summary>
		/// Price paid/collected for item
		/// </summary>
		public double Price { get { return price; } }

		/// <summary>
		/// Client
		/// </summary>
		public NameId Client { get { return client; } }

		/// <summary>
		/// Character
		/// </summary>
		public NameId Character { get { return character; } }

		/// <summary>
		/// Station
		/// </summary>
		public NameId Station { get { return station; } }

		/// <summary>
		/// Transaction type (buy/sell)
		/// </summary>
		public String TransactionType { get { return transactionType; } }
		#endregion
		/// <summary>
		/// Initializes the class from an xml row
		/// </summary>
		/// <param name="wt">xml segment from response</param>
		internal WalletTransaction(XmlElement wt)
		{
			// DateTime.Parse and the int parses below use the current thread culture, so a machine
			// with a different date format can misread or reject the service's values; the price is
			// read in the invariant culture the service writes. A missing attribute throws a
			// NullReferenceException.
			date = DateTime.Parse(wt.Attributes["transactionDateTime"].Value);
			transactionId = int.Parse(wt.Attributes["transactionID"].Value);
			quantity = int.Parse(wt.Attributes["quantity"].Value);
			type.Name = wt.Attributes["typeName"].Value;
			type.Id = int.Parse(wt.Attributes["typeID"].Value);
			// Price is the unit price for one item, not the total; the total is Price times
			// Quantity, e.g. 5 items at 100.5 is 502.5.
			price = Double.Parse(wt.Attributes["price"].Value, CultureInfo.InvariantCulture);
			client.Name = wt.Attributes["clientName"].Value;
			client.Id = int.Parse(wt.Attributes["clientID"].Value);
			character.Name = wt.Attributes["characterName"].Value;
			character.Id = int.Parse(wt.Attributes["characterID"].Value);
			station.Name = wt.Attributes["stationName"].Value;
			station.Id = int.Parse(wt.Attributes["stationID"].Value);
			// Kept as the raw attribute text (buy or sell); it is not checked or mapped to a fixed
			// set.
			transactionType = wt.Attributes["transactionType"].Value;
		}
	}
}
