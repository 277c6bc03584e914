/*
 * Turns one row of pasted clipboard columns into a ProfileConsumer, and copies a parsed consumer's
 * values onto an existing one. The base class receives the consumer collection and the service.
 * This subclass supplies the asset name, the column count and the two lookup lists that resolve
 * profile names and large customer definition names. CreateFromClipboardData reads fixed column
 * positions, and Update copies the same properties, apart from Parent, onto an item already in the
 * collection.
 */
using ZaldeRex;
using GalroNo.Properties;
using IreneServices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnitsConversion;

namespace GalroNo.ViewModel
{
	/// <summary>
	/// Convert ProfileConsumers from the Clipboard into ProfileConsumer objects
	/// </summary>
	internal class ConvertProfileConsumerFromClipBoard : ConvertFromClipBoardBase<IProfileConsumer>
	{
		/// <summary>
		/// Column positions run from 0 to 14, so the field count is the highest index plus one;
		/// moving or adding a column means changing both.
		/// </summary>
		private const int FIELDCOUNT = 15;
		private const int PROFILECONSUMER_EAN = 0;
		private const int PROFILECONSUMER_NAME = 1;
		private const int PROFILECONSUMER_PROFILENAME = 2;
		private const int PROFILECONSUMER_SYC = 3;
		private const int PROFILECONSUMER_PEAKCONSUMPTION = 4;
		private const int PROFILECONSUMER_CALC_Q = 5;
		private const int PROFILECONSUMER_TIMESTAMP = 6;
		private const int PROFILECONSUMER_PIPELINEID = 7;
		private const int PROFILECONSUMER_CONNECTION = 8;
		private const int PROFILECONSUMER_CDEFNAME = 9;
		private const int PROFILECONSUMER_CONNECTED = 10;
		private const int PROFILECONSUMER_CALC_P = 11;
		private const int PROFILECONSUMER_POSITION_X = 12;
		private const int PROFILECONSUMER_POSITION_Y = 13;
		private const int PROFILECONSUMER_POSITION_CS = 14;

		private readonly IList<IProfile> _flowProfiles;
		private readonly IList<ILargeCustomerDefinition> _largeCustomerDefinitions;

		public ConvertProfileConsumerFromClipBoard(ObservableCollection<IProfileConsumer> profileConsumers, IList<IProfile> flowProfiles, IList<ILargeCustomerDefinition> largeCustomerDefinitions, IIreneService ireneService)
			: base(ireneService, profileConsumers)
		{
			// Both values are base class fields and are set here, before any row can be converted.
			this.assetName = "Profileconsumers";
			this.fieldCount = FIELDCOUNT;

			this._flowProfiles = flowProfiles;
			this._largeCustomerDefinitions = largeCustomerDefinitions;
		}

		protected override IProfileConsumer CreateFromClipboardData(string[] columns)
		{
			// Each new consumer is attached to whichever subgrid is active when the row is
			// converted. It always starts Unconnected, because the connection column is not read.
			// The peak value goes through unit conversion as a normalised flow, while the yearly
			// value is read as a plain double.
			var profileConsumer = new ProfileConsumer
			{
				Parent = GlobalActiveSubGrid.ActiveSubGrid,
				Code = RemoveQuoteFromField(columns[PROFILECONSUMER_EAN]),
				Name = columns[PROFILECONSUMER_NAME],
				FlowProfile = GetFlowProfile(this._flowProfiles, columns[PROFILECONSUMER_PROFILENAME]),
				Qsyc_m3y = GetDoubleValue(columns[PROFILECONSUMER_SYC], GalroNo.Properties.Resources.ERR_IncorrectValueForSYC),
				Qpeak_m3h = GetValueInUnits(UnitType.FlowNorm, columns[PROFILECONSUMER_PEAKCONSUMPTION], GalroNo.Properties.Resources.ERR_IncorrectValueForPeak),
				Timestamp = GetTimeStamp(columns[PROFILECONSUMER_TIMESTAMP]),
				PipelineId = columns[PROFILECONSUMER_PIPELINEID],
				ConnectionState = ZaldeRex.Enums.eConnectionState.Unconnected,
				LargeCustomerDefinition = GetLargeCustomerDefinition(this._largeCustomerDefinitions, columns[PROFILECONSUMER_CDEFNAME]),

				// Position
				Position = ConvertPosition(columns[PROFILECONSUMER_POSITION_X], columns[PROFILECONSUMER_POSITION_Y], columns[PROFILECONSUMER_POSITION_CS]) };

			return profileConsumer;
		}

		protected override void Update(IProfileConsumer originalItem, IProfileConsumer newItem)
		{
			// Copies onto the existing object in place, so references to it held elsewhere keep
			// pointing at the updated values; Parent is left as it was.
			originalItem.Code = newItem.Code;
			originalItem.Name = newItem.Name;
			originalItem.FlowProfile = newItem.FlowProfile;
			originalItem.Qsyc_m3y = newItem.Qsyc_m3y;
			originalItem.Qpeak_m3h = newItem.Qpeak_m3h;
			originalItem.Timestamp = newItem.Timestamp;
			originalItem.PipelineId = newItem.PipelineId;
			originalItem.ConnectionState = newItem.ConnectionState;
			originalItem.LargeCustomerDefinition = newItem.LargeCustomerDefinition;

			// Position
			originalItem.Position = newItem.Position;
		}
	}
}
