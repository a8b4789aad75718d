// Stand-in for the ad controller that would show an interstitial at screen changes. There is no ad
// network here: it only counts the screen changes it hears.
public class AdmobController
{
    public static AdmobController Instance = new AdmobController();

    public int sceneLoadings;

    public void SceneLoading() => sceneLoadings++;
}
