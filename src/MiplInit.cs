/*
 * Exposes one static call, TearDown, which shuts down the native global API through Module1.
 */
using Layout;

namespace CyraTo;

public class MiplInit
{
	public static void TearDown()
	{
		Module1.TearDownGlobalApi();
	}
}
