using System;

namespace Allabex.Svod.Views.UI.News { public interface INewsView { } }
