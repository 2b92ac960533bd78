using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Elledor.App.Time.Desktop.Sessions {
	/// <summary>Manages sessions from client applications.</summary>
	internal sealed class SessionManager : IEnumerable<Session>, IDisposable {
		/// <summary>
		/// Seconds; the check timer compares idle time against this.
		/// </summary>
		private double _sessionTimeout = 60;
		private Timer _sessionCheckTimer = new Timer();
		private Dictionary<Guid, Session> _sessions = new Dictionary<Guid, Session>();
		/// <summary>
		/// Timed-out and ended ids are kept after removal so callers can tell why a session
		/// vanished; both sets only grow.
		/// </summary>
		private Dictionary<Guid, Guid> _sessionsTimedOut = new Dictionary<Guid, Guid>();
		private Dictionary<Guid, Guid> _sessionsEnded = new Dictionary<Guid, Guid>();

		public SessionManager() {
			_sessionCheckTimer.Elapsed += CheckSessions;
		}

		~SessionManager() {
			Dispose(false);
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public bool IsSessionEnded(Guid sessionId) {
			bool result = false;
			lock(_sessions) {
				result = _sessionsEnded.ContainsKey(sessionId);
			}
			return result;
		}

		public bool IsSessionTimeOut(Guid sessionId) {
			bool result = false;
			lock(_sessions) {
				result = _sessionsTimedOut.ContainsKey(sessionId);
			}
			return result;
		}

		/// <summary>
		/// The finalizer path only ends sessions; timer and dictionaries are released only when
		/// disposing.
		/// </summary>
		private void Dispose(bool disposing) {
			_sessionCheckTimer.Elapsed -= CheckSessions;
			_sessionCheckTimer.Enabled = false;
			EndAllSessions(true);
			if(disposing) {
				_sessionCheckTimer.Close();
				_sessionCheckTimer.Dispose();
				_sessionCheckTimer = null;
				_sessionsEnded.Clear();
				_sessionsEnded = null;
				_sessionsTimedOut.Clear();
				_sessionsTimedOut = null;
				_sessions = null;
			}
		}

		/// <summary>Gets the number of active sessions being managed</summary>
		public int SessionCount {
			get {
				int result = 0;
				lock(_sessions) {
					result = _sessions.Count;
				}
				return result;
			}
		}

		/// <summary>Gets or sets the number of seconds between checking active sessions</summary>
		public double CheckSessionsInterval {
			get {
				return _sessionCheckTimer.Interval / 1000.0;
			}
			set {
				// Stored in milliseconds: 60 seconds becomes a 60000 ms timer interval, so the
				// getter converts back to seconds.
				_sessionCheckTimer.Interval = value * 1000.0f;
			}
		}

		/// <summary>Gets or sets the number of seconds before an inactive session is removed due to timeout.</summary>
		public double SessionTimeout {
			get {
				return _sessionTimeout;
			}
			set {
				// Written atomically because CheckSessions reads it on a timer thread.
				Interlocked.Exchange(ref _sessionTimeout, value);
			}
		}

		/// <summary>Starts checking the active sessions for timeouts.</summary>
		public void Start() {
			_sessionCheckTimer.Enabled = true;
		}

		/// <summary>Stops checking the active sessions for timeouts.</summary>
		public void Stop() {
			_sessionCheckTimer.Enabled = false;
		}

		/// <summary>Ends all sessions currently being managed.</summary>
		public Session[] EndAllSessions() {
			return EndAllSessions(false);
		}

		/// <summary>Ends all sessions currently being managed.</summary>
		private Session[] EndAllSessions(bool disposing) {
			// The array is sized under the lock; null is returned while disposing.
			Session[] result = null;
			lock(_sessions) {
				result = (disposing) ? null : new Session[_sessions.Count];
				int n = 0;
				DateTime now = DateTime.UtcNow;
				foreach(Session session in _sessions.Values) {
					session.Grab();
					session.Ended = now;
					session.Release();
					if(!disposing) {
						result[n++] = session;
						_sessionsEnded[session.Id] = session.Id;
					}
				}
				_sessions.Clear();
			}
			return result;
		}

		/// <summary>Gets the <see cref="Session"/> with the specified id.</summary>
		/// <param name="sessionId">The id of the session to retrieve.</param>
		/// <returns>The <see cref="Session"/> with the specified id, or null if it is not found.</returns>
		public Session this[Guid sessionId] {
			get {
				Session session = null;
				lock(_sessions) {
					// Returns the session already grabbed; the caller must call Release when done.
					session = (_sessions.ContainsKey(sessionId)) ? _sessions[sessionId] : null;
				}
				if(session != null) {
					session.Grab();  // Make sure the session isn't ended while we're using it.
				}
				return session;
			}
		}

		/// <summary>Starts a new session.</summary>
		/// <param name="applicationId">The ID of the calling application</param>
		/// <returns>The new session.</returns>
		public Session StartSession(string applicationId) {
			// The new session is returned grabbed, so the caller must Release it.
			Session session = null;
			lock(_sessions) {
				session = new Session(applicationId);
				session.Grab();
				_sessions[session.Id] = session;
			}
			return session;
		}

		/// <summary>Ends the session with the specified id.</summary>
		/// <param name="sessionId">The id of the session to end.</param>
		/// <returns>The ended <see cref="Session"/>.</returns>
		public Session EndSession(Guid sessionId) {
			Session session = null;
			lock(_sessions) {
				// The indexer grabs the session, which the Release below balances.
				session = this[sessionId];
				if(session != null) {
					session.Ended = DateTime.UtcNow;
					_sessions.Remove(sessionId);
					_sessionsEnded[sessionId] = sessionId;
					session.Release();
				}
			}
			return session;
		}

		/// <summary>Gets an enumerator for the managed sessions.</summary>
		/// <returns>The enumerator.</returns>
		public IEnumerator<Session> GetEnumerator() {
			// Enumerates a copy taken under the lock.
			foreach(Session session in CopySessions()) {
				yield return session;
			}
		}

		/// <summary>Gets an enumerator for the managed sessions.</summary>
		/// <returns>The enumerator.</returns>
		IEnumerator IEnumerable.GetEnumerator() {
			foreach(Session session in CopySessions()) {
				yield return session;
			}
		}

		/// <summary>
		/// Runs on a timer thread. Works on a copy so sessions can be removed mid-loop; a session
		/// idle longer than SessionTimeout seconds, e.g. last seen 61 s ago against 60, is marked
		/// timed out.
		/// </summary>
		private void CheckSessions(object sender, ElapsedEventArgs e) {
			DateTime now = DateTime.UtcNow;
			Session[] sessions = CopySessions();
			foreach(Session session in sessions) {
				// Waits for any thread currently using the session before judging its
				// LastSeen.
				session.Grab();
				bool timedOut = (now - session.LastSeen).TotalSeconds > _sessionTimeout;
				if(timedOut) {
					session.Ended = now;
				}
				session.Release();
				if(timedOut) {
					lock(_sessions) {
						if(_sessions.Remove(session.Id)) {
							_sessionsTimedOut[session.Id] = session.Id;
						}
					}
				}
			}
		}

		private Session[] CopySessions() {
			lock(_sessions) {
				Session[] result = new Session[_sessions.Count];
				_sessions.Values.CopyTo(result, 0);
				return result;
			}
		}
	}
}
