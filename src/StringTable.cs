/// <summary>
/// Holds two static strings fetched through StringResources.ix when the type is initialized.
/// </summary>
internal sealed class StringTable
{
    public StringTable()
    {
    }
    public static string LiteralOne = StringResources.ix(-1656549152);
    public static string LiteralTwo = StringResources.ix(-1656549170);
}
