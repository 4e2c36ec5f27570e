/// <summary>
/// The help page now shown, shared statically; noPage when none.
/// </summary>
public class MainGUI
{
    public enum helpReferance { noPage, page1, page2, page3 }

    public static helpReferance helpRef = helpReferance.noPage;
}
