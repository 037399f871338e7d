/*
 * Plain holder of integer fields, a four-entry bool array and two four-entry int arrays, with no
 * methods.
 */
namespace Mivoza.Pdf.Pcl
{
	internal class OutlineQueue
	{
		internal bool[] optionsSet = new bool[4];

		internal int managerInstance;

		internal int namesList;

		internal int previousManager;

		internal int currentLine;

		internal int queryID;

		internal int[] timerCount = new int[4];

		internal int[] handlerSet = new int[4];
	}
}
