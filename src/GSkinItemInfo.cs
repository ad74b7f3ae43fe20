/*
 * One skin of the store: its internal name, display name, price and whether it is unlocked.
 */
public class GSkinItemInfo
{
    public string mName;
    public string mNameDisplay;
    public int mPrice;
    public bool mIsEnabled;
}
