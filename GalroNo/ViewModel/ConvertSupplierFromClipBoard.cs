/*
 * Builds supplier entries from pasted clipboard rows and stores them as ProfileConsumer objects
 * whose yearly and peak quantities are negated. The row layout matches the profile consumer
 * conversion. Here, though, the flow profile and large customer definition are looked up directly
 * in the lists kept by the constructor, and a missing name stops the row with an
 * ArgumentException. Update then copies these values onto an existing entry in the shared consumer
 * collection.
 */
using ZaldeRex;
using ZaldeRex.Enums;
using GalroNo.Properties;
using IreneServices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnitsConversion;

namespace GalroNo.ViewModel
{
	/// <summary>
	/// Convert Suppliers from the Clipboard into Supplier objects
	/// </summary>
	internal class ConvertSupplierFromClipBoard : ConvertFromClipBoardBase<IProfileConsumer>
	{
		/// <summary>
		/// Same fifteen column positions as the profile consumer layout, indices 0 to 14.
		/// </summary>
		private const int FIELDCOUNT = 15;
		private const int SUPPLIER_EAN = 0;
		private const int SUPPLIER_NAME = 1;
		private const int SUPPLIER_PROFILENAME = 2;
		private const int SUPPLIER_SYC = 3;
		private const int SUPPLIER_PEAKCONSUMPTION = 4;
		private const int SUPPLIER_CALC_Q = 5;
		private const int SUPPLIER_TIMESTAMP = 6;
		private const int SUPPLIER_PIPELINEID = 7;
		private const int SUPPLIER_CONNECTION = 8;
		private const int SUPPLIER_CDEFNAME = 9;
		private const int SUPPLIER_CONNECTED = 10;
		private const int SUPPLIER_CALC_P = 11;
		private const int SUPPLIER_POSITION_X = 12;
		private const int SUPPLIER_POSITION_Y = 13;
		private const int SUPPLIER_POSITION_CS = 14;

		private readonly IList<IProfile> _flowProfiles;
		private readonly IList<ILargeCustomerDefinition> _largeCustomerDefinitions;

		public ConvertSupplierFromClipBoard(ObservableCollection<IProfileConsumer> profileConsumers, IList<IProfile> flowProfiles, IList<ILargeCustomerDefinition> largeCustomerDefinitions, IIreneService ireneService)
			: base(ireneService, profileConsumers)
		{
			this.assetName = "Suppliers";
			this.fieldCount = FIELDCOUNT;

			this._flowProfiles = flowProfiles;
			this._largeCustomerDefinitions = largeCustomerDefinitions;
		}

		protected override IProfileConsumer CreateFromClipboardData(string[] columns)
		{
			// Profile and definition names are matched by exact string equality, and the first
			// match wins. A pasted yearly value of 1500 is stored as -1500, and the peak is
			// negated the same way after unit conversion. The connection state is always
			// Unconnected.
			var profileConsumer = new ProfileConsumer
			{
				Parent = GlobalActiveSubGrid.ActiveSubGrid,
				Code = RemoveQuoteFromField(columns[SUPPLIER_EAN]),
				Name = columns[SUPPLIER_NAME],

				FlowProfile = this._flowProfiles.FirstOrDefault(profile => profile.Name == columns[SUPPLIER_PROFILENAME])
					?? throw new ArgumentException(
						string.Format(Resources.ERR_FlowProfileIdxNotFound, 2)),

				Qsyc_m3y = GetDoubleValue(columns[SUPPLIER_SYC], Resources.ERR_IncorrectValueForSYC) * -1d,
				Qpeak_m3h = GetValueInUnits(UnitType.FlowNorm, columns[SUPPLIER_PEAKCONSUMPTION], Resources.ERR_IncorrectValueForPeak) * -1d,
				Timestamp = GetTimeStamp(columns[SUPPLIER_TIMESTAMP]),
				PipelineId = columns[SUPPLIER_PIPELINEID],
				ConnectionState = eConnectionState.Unconnected,

				LargeCustomerDefinition = this._largeCustomerDefinitions
					.FirstOrDefault(largeCustomerDefinition => largeCustomerDefinition.Name == columns[SUPPLIER_CDEFNAME])
					?? throw new ArgumentException(
						string.Format(Resources.ERR_LargeCustomerDefinitionIdxNotFound, 2)),

				// Position
				Position = ConvertPosition(columns[SUPPLIER_POSITION_X], columns[SUPPLIER_POSITION_Y], columns[SUPPLIER_POSITION_CS]) };

			return profileConsumer;
		}

		protected override void Update(IProfileConsumer originalItem, IProfileConsumer newItem)
		{
			// Qsyc_m3y, Timestamp and PipelineId are set through the ProfileConsumer class, so
			// both items must be ProfileConsumer instances or the casts throw
			// InvalidCastException; Parent is kept.
			originalItem.Code = newItem.Code;
			originalItem.Name = newItem.Name;
			originalItem.FlowProfile = newItem.FlowProfile;
			((ProfileConsumer)originalItem).Qsyc_m3y = ((ProfileConsumer)newItem).Qsyc_m3y;
			originalItem.Qpeak_m3h = newItem.Qpeak_m3h;
			((ProfileConsumer)originalItem).Timestamp = ((ProfileConsumer)newItem).Timestamp;
			((ProfileConsumer)originalItem).PipelineId = ((ProfileConsumer)newItem).PipelineId;
			originalItem.ConnectionState = newItem.ConnectionState;
			originalItem.LargeCustomerDefinition = newItem.LargeCustomerDefinition;

			// Position
			originalItem.Position = newItem.Position;
		}
	}
}
