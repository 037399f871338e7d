/*
 * Pairs two EmulatorStream objects under GetX and GetY and returns the same references it was
 * constructed with, without copying or checking them.
 */
namespace Mivoza.Pdf.Pcl
{

	/// <summary>
	/// coordinate
	/// </summary>
	internal sealed class WindowResolver
	{
		private EmulatorStream xValue;
		private EmulatorStream yValue;

		internal WindowResolver(EmulatorStream xValue, EmulatorStream yValue)
		{
			this.xValue = xValue;
			this.yValue = yValue;
		}

		internal EmulatorStream GetX()
		{
			return xValue;
		}

		internal EmulatorStream GetY()
		{
			return yValue;
		}
	}
}
