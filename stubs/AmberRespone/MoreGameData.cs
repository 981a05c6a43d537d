// Stand-in for the Amber cross-promotion response types: plain data.
namespace AmberRespone
{
    public class MoreGameData
    {
        public string packageName, name, icon;
    }

    public enum ScreenType { Potrait, Landscape }
}
