/*
 * Declares two empty interfaces, with no members to implement, in the planner views namespace.
 */
using System;

namespace Allabex.Svod.Views.UI.Planner
{
	public interface IPlanningTasksView { }
	public interface INotCreatedReportsShowView { }
}
