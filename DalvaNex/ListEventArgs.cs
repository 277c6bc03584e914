using System;

namespace DalvaNex
{
	/// <summary>
	/// Uitbreiding op Eventargs -> Tijd en omschrijving kunnen meegegeven worden.
	/// Is bedoelt voor het doorgeven van de omschrijving in wijzigigen in list.
	/// </summary>
	public class ListEventArgs : EventArgs
	{
		/// <summary>
		/// Text describing a change in a list.
		/// </summary>
		public string Description { get; set; }

		public DateTime Timestamp { get; set; }
	}
}
