/*
 * Static read-only strings give the Jupiter product name, a short name and the version Code.
 */
namespace Pinwheel.Jupiter
{
    public static class JVersionInfo
    {
        public static string Code
        {
            get
            {
                return "1.2.12";
            }
        }

        public static string ProductName
        {
            get
            {
                return "Jupiter - Procedural Sky";
            }
        }

        public static string ProductNameAndVersion
        {
            get
            {
                // The combined properties format as "Name vCode", giving "Jupiter - Procedural Sky
                // v1.2.12" here and "Jupiter v1.2.12" for the short form.
                return string.Format("{0} v{1}", ProductName, Code);
            }
        }

        public static string ProductNameShort
        {
            get
            {
                return "Jupiter";
            }
        }

        public static string ProductNameAndVersionShort
        {
            get
            {
                return string.Format("{0} v{1}", ProductNameShort, Code);
            }
        }
    }
}
