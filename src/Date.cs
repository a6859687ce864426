/// <summary>
/// A calendar day; new Date(3, 5, 2001) is day 3, month 5, year 2001.
/// </summary>
[System.Serializable]
public struct Date
{
    public int day;
    public int month;
    public int year;

    public Date(int day, int month, int year)
    {
        this.day = day;
        this.month = month;
        this.year = year;
    }

    public override string ToString()
    {
        return day + "/" + month + "/" + year;
    }
}
