/*
 * Wraps an HTML string and a demo-version flag in two properties. Neither accessor checks or
 * transforms its value, so the string stays null and the flag false until a caller sets them.
 */
namespace TORTEZA.Writer 
{
    public class DemoLimitaionDetails 
    {
        string strHTMLStringToAdd;
        bool bIsDemoVersion;

        public string HTMLDEMOTEXT 
        {
            get 
            {
                return strHTMLStringToAdd;
            }
            set 
            {
                strHTMLStringToAdd=value;
            }
        }

        public bool IS_DEMO_VERSION 
        {
            get 
            {
                return bIsDemoVersion;
            }
            set 
            {
                bIsDemoVersion=value;
            }
        }
    }
}
