/// <summary>
/// Turns a level number into text by indexing charByDigit per digit. Below 10 it uses one entry,
/// and from 10 to 99 it uses the tens entry, a separator character, then the units entry (23 gives
/// charByDigit[2] + separator + charByDigit[3]). 100 or more yields no text.
/// </summary>
public class LevelNumberConverter
{
    static string[] charByDigit = {"", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖"};
    public static string intToString(int levelNo)
    {
        if (levelNo < 10)
        {
            return digitToChar(levelNo);
        }
        else if (levelNo < 100)
        {
            return digitToChar(levelNo / 10) + "拾" + digitToChar(levelNo % 10);            
        }
        else
        {
            return "";
        }        
    }

    private static string digitToChar(int digit)
    {        
        return charByDigit[digit];
    }
}
