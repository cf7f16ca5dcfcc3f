/*
 * Holds shared static values with no initializers, so each reads as its type default (0 or null)
 * until something assigns it.
 */
namespace FileTransfer
{
    public class Defaults
    {
        public static int Count;

        public static int Limit;

        public static string Label;
    
        public static short Setting1;

        public static short Setting2;

        public static short Setting3;

        public static short Setting4;

        public static short Setting5;

        public static short Setting6;

        public static short Setting7;
    }
}
