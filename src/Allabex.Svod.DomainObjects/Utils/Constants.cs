using System;

namespace Allabex.Svod.Utils.Constants
{
    public static class SvodConstants
    {
        public const string LINK_BUDGET = "LINK_BUDGET";
        public const string LINK_ORGANIZATION = "LINK_ORGANIZATION";
        public const string LINK_FORM = "LINK_FORM";
        public const string PERIOD_TYPE = "PERIOD_TYPE";
        public const string PERIOD_NUMBER = "PERIOD_NUMBER";
        public const string YEAR = "YEAR";
        public static int GetFakeLink() { return 0; }
    }
}
