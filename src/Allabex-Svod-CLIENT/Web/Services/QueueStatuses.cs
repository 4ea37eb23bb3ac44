/*
 * Lists the four states of a queued item: not started, in progress, finished, failed.
 */
namespace Allabex.Svod.Web.Services {
	using System;

	using Allabex.Core.Utils;
	
	[Serializable]
	public enum QueueStatuses {
		NotStarted = 0,
		InProgress = 1,
		Finished = 2,
		Failed = 3
	}
}
