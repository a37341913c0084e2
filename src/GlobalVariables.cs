/// <summary>
/// State that outlives scene loads. Each main stone data exists from the start, with empty lists.
/// </summary>
public static class GlobalVariables
{
    public static MainStoneData necklaceMainStoneData = new MainStoneData();
    public static MainStoneData tiaraMainStoneData = new MainStoneData();
    public static MainStoneData earringMainStoneData = new MainStoneData();
    public static MainStoneData DecoratedMainStoneData = new MainStoneData();

    public static int mapIntersttiialTimesCalled;
    public static int checkInterstitalTimesCalled;
}
