/*
 * Holds one client session: a random Guid id, the application id, UTC start, last-seen and end
 * times, and settings that begin with an empty time-server list. Grab and Release wrap Monitor on
 * the instance and count nested grabs, so a caller can hold the session across several operations.
 */
using System;
using System.Threading;
using Elledor.Common.Time.Desktop.Utility;

namespace Elledor.App.Time.Desktop.Sessions {
	/// <summary>Represents a client application's session.</summary>
	internal sealed class Session {
		private string _appId;
		private Guid _id = Guid.NewGuid();
		private DateTime _endTime = DateTime.MinValue;
		private DateTime _startTime;
		private DateTime _lastSeenTime;
		private MileRiaSettings _settings = new MileRiaSettings();

		private int _owner;
		private bool _owned;
		private int _count;

		/// <summary>Constructor.</summary>
		public Session() : this(null, DateTime.UtcNow) { }
		/// <summary>Constructor.</summary>
		/// <param name="applicationId">The calling application's ID.</param>
		public Session(string applicationId) : this(applicationId, DateTime.UtcNow) { }

		/// <summary>
		/// The start time is stored as given, without the UTC conversion that the Started setter
		/// applies; the other constructors pass DateTime.UtcNow.
		/// </summary>
		public Session(string applicationId, DateTime startTime) {
			_appId = applicationId;
			_startTime = startTime;
			_lastSeenTime = _startTime;
			_settings.TimeServers = new TimeServer[0];
		}

		public Guid Id {
			get {
				return _id;
			}
		}

		public MileRiaSettings Settings {
			get {
				return _settings;
			}
			set {
				_settings = value;
			}
		}

		public DateTime Started {
			get {
				return _startTime;
			}
			set {
				_startTime = value.ToUniversalTime();
			}
		}

		public DateTime LastSeen {
			get {
				return _lastSeenTime;
			}
			set {
				_lastSeenTime = value.ToUniversalTime();
			}
		}

		public DateTime Ended {
			get {
				return _endTime;
			}
			set {
				_endTime = value.ToUniversalTime();
			}
		}

		public string ApplicationId {
			get {
				return _appId;
			}
			set {
				_appId = value;
			}
		}

		/// <summary>
		/// Blocks until no other thread holds the session. Each Grab needs a matching Release on
		/// the same thread: two Grabs give a count of 2, and only the second Release clears the
		/// owner.
		/// </summary>
		public void Grab() {
			Monitor.Enter(this);
			_count++;
			_owned = true;
			_owner = Thread.CurrentThread.ManagedThreadId;
		}

		public void Release() {
			if(!_owned) {
				return;
			}
			// A Release from a thread other than the owner does nothing and leaves the monitor
			// held.
			if(Thread.CurrentThread.ManagedThreadId == _owner) {
				_count--;
				if(_count == 0) {
					_owned = false;
					_owner = 0;
				}
				Monitor.Exit(this);
			}
		}
	}
}
