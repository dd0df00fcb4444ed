// Stand-in for the ad SDK: it shows no ad and keeps what it was last told.
public class ZalrefenSdk
{
    public static ZalrefenSdk Instance { get; internal set; } = new ZalrefenSdk();
    public bool NativeShown { get; private set; }
    public bool BannerShown { get; private set; }

    public void ShowNative() => NativeShown = true;
    public void HideNative() => NativeShown = false;
    public void HideBanner() => BannerShown = false;
}
