/*
 * Keeps portal login sessions in memory, keyed by a session Guid. Each session holds its user, its
 * last activity time and an optional earlier session it was opened from. OnStart restores the
 * table from pu_sessions.cache beside the assembly and starts a background loop that every 5
 * seconds removes sessions idle for more than 45 minutes. OnStop ends that loop and writes the
 * table back. A LastAction of DateTime.MinValue marks a session as ended: lookups then return null
 * and the next cleaning pass removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using PriteTra.Common;
using PriteTra.Common.Holders;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
	public class PortalUsersHolder : CachedDataHolder<Guid, PortalUsersHolder.RemoteSession>
	{
		public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("DORVEZO", "PortalUsersHolder");
		public static PortalUsersHolder CurrentHolder;
		private const string cacheFile = "pu_sessions.cache";

		public const int sessionTimeMinutes = 45;
		public const int cleanInactiveUsersPeriodSeconds = 5;

		List<Guid> list = new List<Guid>();
		/// <summary>
		/// Signaled means stopped. It starts set, OnStart checks and resets it, and OnStop sets it
		/// again, which ends the cleaning loop and lets a later start pass the check.
		/// </summary>
		ManualResetEvent stopEvent = new ManualResetEvent(true);
		public int activeSessionsCount = 0;

		public PortalUsersHolder()
		{
			CurrentHolder = this;
		}

		protected override void OnStart(Dictionary<string, object> data)
		{
			base.OnStart(data);

			if (!this.stopEvent.WaitOne(0))
			{
                throw new Exception("PortalUsersHolder уже стартован.");
			}

			try
			{
				string fileName = System.IO.Path.Combine(
					System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), cacheFile
					);

				if (File.Exists(fileName))
				{
					using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
					{
						// Replaces the whole table with the saved one. Any failure here is only
						// traced, and start carries on with the table it already had.
						this.innerHashtable = (Dictionary<Guid, RemoteSession>)new BinaryFormatter().Deserialize(stream);
					}
					this.activeSessionsCount = this.innerHashtable.Count();
				}
			}
		    catch (Exception ex)
		    {
		        TraceWrapper.WriteLine(string.Format("PortalUsersHolder.OnStart(): {0}", ex.ToString()));
		    }

		    this.stopEvent.Reset();

			ThreadPool.QueueUserWorkItem(new WaitCallback(CleanInactiveUsers));
		}

		protected override void OnStop()
		{
			this.stopEvent.Set();

			try
			{
				using (FileStream stream = new FileStream(
						System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), cacheFile),
						FileMode.Create,
						FileAccess.Write
				))
				{
					new BinaryFormatter().Serialize(stream, this.innerHashtable);
				}
			}
			catch (Exception ex)
			{
				TraceWrapper.WriteLine(string.Format("PortalUsersHolder.OnStop(): {0}", ex.ToString()));
			}

			base.OnStop();
		}

		private void CleanInactiveUsers(object state)
		{
			// Each pass first waits 5 seconds, and the loop exits as soon as stopEvent is set.
			while (!this.stopEvent.WaitOne(TimeSpan.FromSeconds(cleanInactiveUsersPeriodSeconds)))
			{
				this.EnterUpgradeableReadLock();
				try
				{
					// Checked again after taking the lock, so a stop that arrived during the lock
					// wait ends the loop before any work.
					if (this.stopEvent.WaitOne(0))
						break;

					lock (list)
					{
						list.Clear();
						// Expired sessions are marked and collected while only reading, and are
						// removed after upgrading to the writer lock, since removing inside this
						// foreach would break the enumeration. Sessions already ended with
						// MinValue also qualify, because Now minus MinValue is far above 45
						// minutes.
						foreach (var pair in this.innerHashtable)
						{
							RemoteSession session = pair.Value;
							lock (session)
							{
								if ((DateTime.Now - session.LastAction) > TimeSpan.FromMinutes(sessionTimeMinutes))
								{
									session.LastAction = DateTime.MinValue;
									list.Add(pair.Key);
								}
							}
						}
						if (list.Count > 0)
						{
							LockCookie cookie = this.UpgradeToWriterLock();
							try
							{
								foreach (Guid sid in list)
								{
									this.innerHashtable.Remove(sid);
								}
								this.activeSessionsCount = this.innerHashtable.Count();
							}
							finally
							{
								this.DowngradeFromWriterLock(ref cookie);
							}
						}
					}
				}
				finally
				{
					this.ExitUpgradeableReadLock();
				}
			}
		}

	    public Guid CreateSession(LOGIN_INFO loginInfo, LOGIN_INFO loginInfoAs = null, Guid? sidSessionPre = null)
		{
			PortalUsersHolder.RemoteSession session = new PortalUsersHolder.RemoteSession();

			session.User = loginInfo;
		    // Acting as another login needs both arguments: the earlier session id is stored, and
		    // loginInfoAs is set on the passed loginInfo object itself. Otherwise any earlier
		    // LoginInfoAs on that object is cleared.
		    if (loginInfoAs != null && sidSessionPre != null)
		    {
		        session.SessionPre = sidSessionPre;
		        loginInfo.LoginInfoAs = loginInfoAs;
		    }
		    else
		    {
		        loginInfo.LoginInfoAs = null;
		    }
			
		    session.LastAction = DateTime.Now;

			Guid sidSession = Guid.NewGuid();
			this.AcquireWriterLock();
			try
			{
				this.innerHashtable.Add(sidSession, session);
				this.activeSessionsCount = this.innerHashtable.Count();
			}
			finally
			{
				this.ReleaseWriterLock();
			}
			return sidSession;
		}

        public void CreateSessionFromGuid(LOGIN_INFO loginInfo, Guid sessionId)
        {
            PortalUsersHolder.RemoteSession session = new PortalUsersHolder.RemoteSession();

            session.User = loginInfo;

            loginInfo.LoginInfoAs = null;

            session.LastAction = DateTime.Now;

            this.AcquireWriterLock();
            try
            {
                // Dictionary.Add throws ArgumentException if sessionId is already in the table.
                this.innerHashtable.Add(sessionId, session);
                this.activeSessionsCount = this.innerHashtable.Count();
            }
            finally
            {
                this.ReleaseWriterLock();
            }
        }

        public LOGIN_INFO GetSessionUser(Guid session)
		{
			this.AcquireReaderLock();
			try
			{
				PortalUsersHolder.RemoteSession session2;
				if (this.innerHashtable.TryGetValue(session, out session2))
				{
					lock (session2)
					{
						// An ended session returns null even before the cleaning loop removes it.
						if (session2.LastAction == DateTime.MinValue)
						{
							return null;
						}
						session2.LastAction = DateTime.Now;
					    // Using a session also refreshes LastAction of the session it was opened
					    // from, so that one does not expire while this one is in use. The nested
					    // result is discarded.
					    if (session2.SessionPre != null)
					    {
					        GetSessionUser(session2.SessionPre.Value);
					    }
						return session2.User;
					}
				}
			}
			finally
			{
				this.ReleaseReaderLock();
			}
			return null;
		}

		/// <summary>
		/// Marks every session of the given login as ended and returns how many matched, including
		/// ones that were already ended. Removal is left to the cleaning loop.
		/// </summary>
		public int KickUser(Guid loginInfoID)
		{
			int n = 0;
			this.AcquireReaderLock();
			try
			{
				foreach (var pair in this.innerHashtable)
				{
					RemoteSession session = pair.Value;
					if (session.User.LoginInfoID.Value.Equals(loginInfoID))
					{
						lock (session)
						{
							if (session.LastAction != DateTime.MinValue)
							{
								session.LastAction = DateTime.MinValue;
							}
							++n;
						}
					}
				}
			}
			finally
			{
				this.ReleaseReaderLock();
			}
			return n;
		}

        /// <summary>
        /// Marked serializable because OnStop writes these sessions to the cache file with
        /// BinaryFormatter.
        /// </summary>
        [Serializable()]
        public class RemoteSession
		{
			public LOGIN_INFO User;
			public DateTime LastAction;
		    public Guid? SessionPre;
		}
	}
}
