using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.Views.UI.News { public interface INewsView { } }
