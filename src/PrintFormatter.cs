/*
 * Formats fixed-width log banner lines in which content is padded to 96 characters and framed by
 * "= " and " =", giving 100 characters before the newline.
 */
namespace DalleRex
{
    public class PrintFormatter
    {
        public const int LineLength = 100;
        private const string KeyValueTemplate = "{0}: {1}";
        private const string ContentTemplate = "= {0} =\n";

        public static string GetLineSeparator()
        {
            return "====================================================================================================\n";
        }

        public static string GetKeyValueLine(string key, object value)
        {
            return GetContentLine(string.Format(KeyValueTemplate, key, value));
        }

        public static string GetContentLine(string content)
        {
            // Content longer than 96 characters is not cut, so that line comes out wider than 100.
            return string.Format(ContentTemplate, content.PadRight(LineLength - 4));
        }

        public static string GetLeftAndRightLine(string left, string right)
        {
            int justifyLeft = LineLength - 4;
            // With a 10-character left part and a 15-character right part, right is padded to 86,
            // which fills 96; a left part longer than 96 gives a negative width, which PadLeft
            // rejects with an exception.
            string finalStr = right.PadLeft(justifyLeft - left.Length);
            return GetContentLine(left + finalStr);
        }
    }
}
