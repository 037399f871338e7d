/*
 * Holds eight byte values given to the constructor and exposes them through read-only properties,
 * one computed from three fields.
 */
using System.Linq.Expressions;

namespace Mivoza.Pdf.Pcl
{
	internal class StoreSettings
	{
		private byte optionsSet;

		private byte managerInstance;

		private byte timerCount;

		private byte handlerSet;

		private byte namesList;

		private byte previousManager;

		private byte currentLine;

		private byte queryID;

		public byte SelectClient => optionsSet;

		public byte SplitSelection => managerInstance;

		/// <summary>
		/// The arithmetic runs in int and the cast keeps the low eight bits in an unchecked
		/// context; for example 20, 15 and 4 give 296, read as 40.
		/// </summary>
		public byte ListResource => (byte)(optionsSet * managerInstance - timerCount);

		public byte EditBuilder => timerCount;

		public byte AttachPath => handlerSet;

		public byte ChangePciture => namesList;

		public byte UncheckDatabase => previousManager;

		public byte CloneCondition => currentLine;

		public byte CloseResource => queryID;

		/// <summary>
		/// Copies each argument into its same-named field without validation.
		/// </summary>
		public StoreSettings(byte optionsSet, byte managerInstance, byte timerCount, byte handlerSet, byte namesList, byte previousManager, byte currentLine, byte queryID)
		{
			this.optionsSet = optionsSet;
			this.managerInstance = managerInstance;
			this.timerCount = timerCount;
			this.handlerSet = handlerSet;
			this.namesList = namesList;
			this.previousManager = previousManager;
			this.currentLine = currentLine;
			this.queryID = queryID;
		}
	}
}
