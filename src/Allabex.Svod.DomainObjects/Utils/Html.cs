using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Allabex.Svod.Utils.Html
{
    public static class SvodHtmlProtocol
    {
        public static StringBuilder GetHtmlProtocol(DataTable table, Dictionary<string, string> columnCaptions, string title) { return null; }
    }
}
