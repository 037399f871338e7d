/*
 * Plain holder of three 17-entry arrays and one 256-entry int array, allocated on construction.
 */
namespace Mivoza.Pdf.Pcl
{
	internal class NodeService
	{
		internal int[] optionsSet = new int[17];

		internal short[] managerInstance = new short[17];

		internal short[] timerCount = new short[17];

		internal int[] handlerSet = new int[256];
	}
}
