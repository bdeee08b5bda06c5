/// <summary>
/// Groups string constants whose values each match their own constant name, for use as fixed
/// identifiers.
/// </summary>
public class UIName
{
    public const string PT_PS_A = "PT_PS_A";
    public const string PT_PS_B = "PT_PS_B";
    public const string PT_AR = "PT_AR";
    public const string PT_HomePage = "PT_HomePage";
    public const string PT_Learn = "PT_Learn";
    public const string PT_Store = "PT_Store";
    public const string PT_RootBottom = "PT_RootBottom";
}
