// Nothing Android-specific is called, so the Android banner is the flag-based one of iOS.
public class AVAdMobManagerAndroid : AVAdMobManagerIOS
{
}

public enum AVAdPositionConfiguration
{
	eAdConfigBottomCenter
}
