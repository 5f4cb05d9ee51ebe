/*
 * Tracks whether a sync of type T is paused. A paused event sets IsPaused, and any update, failure
 * or completion event clears it.
 */
using Garrafen.Mobile.Core.Sync;

namespace Garrafen.Mobile.Sync.Incoming
{
	public class SyncStatusWatcher<T> : ISyncStatusWatcher
	{
		public bool IsPaused { get; private set; }

		public void OnEvent(SyncUpdateEvent<T> update)
		{
			IsPaused = false;
		}

		public void OnEvent(SyncPausedEvent<T> paused)
		{
			IsPaused = true;
		}

		public void OnEvent(SyncFailedEvent<T> failed)
		{
			IsPaused = false;
		}

		public void OnEvent(SyncCompletedEvent<T> completed)
		{
			IsPaused = false;
		}
	}
}
