// Stands in for Unity's Standard Assets (CrossPlatformInput): only the type that GameControll declares a field of.
namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public class VirtualAxis
		{
		}
	}
}
