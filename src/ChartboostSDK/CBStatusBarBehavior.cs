/*
 * Three named status bar behavior values, numbered zero to two.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons, 
		Respect
	}
}
