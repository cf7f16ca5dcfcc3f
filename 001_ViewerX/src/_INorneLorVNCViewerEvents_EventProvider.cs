/*
 * Exposes the COM events of a viewer object as ordinary .NET events by subscribing sink objects to
 * a COM connection point. The constructor keeps the object's IConnectionPointContainer. The first
 * handler added to any event calls Init, which looks up the connection point and creates the
 * helper list. Every add creates a new sink helper, registers it with Advise, stores the handler
 * in that helper's field for the one event, and keeps the helper in the shared list; every remove
 * finds the first helper holding an equal handler, unregisters it with Unadvise and drops it. When
 * the last helper goes, the connection point is released and both shared fields return to null, so
 * the next add starts over with Init, and every accessor locks on the instance while touching this
 * shared state.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
namespace ViewerX
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(false)]
	internal sealed partial class _INorneLorVNCViewerEvents_EventProvider : IDisposable
	{
		/// <summary>
		/// Within these accessors Init runs only under the lock and only when m_ConnectionPoint is
		/// null; it sets both m_ConnectionPoint and m_aEventSinkHelpers, so the two fields are
		/// either both set or both null.
		/// </summary>
		private void Init()
		{
			// These bytes form the interface ID passed to FindConnectionPoint; it has to match the
			// source interface the container exposes, or the lookup fails.
			Guid _INorneLorVNCViewerEvents = new Guid( new byte[] { 206, 56, 28, 48, 76, 88, 8, 78, 165, 69, 20, 10, 8, 137, 47, 176 } );
			// The result lands in m_ConnectionPoint, which every later Advise and Unadvise in this
			// class goes through.
			m_ConnectionPointContainer.FindConnectionPoint(ref _INorneLorVNCViewerEvents, out m_ConnectionPoint);
			// A fresh list is made on each Init, so after the last handler is removed and the list
			// is set to null, the next add starts with an empty list again.
			m_aEventSinkHelpers = new ArrayList();
		}

	#region "INorneLorVNCViewerEvents_EventProvider Event Members"
		/// <summary>
		/// Raised when a client connects to a server.
		/// </summary>
		public event _INorneLorVNCViewerEvents_ConnectedEventHandler Connected
		{
			// Each subscription gets its own sink helper and its own Advise cookie, even when the
			// same handler is added twice; adding one delegate twice therefore yields two helpers
			// that must each be removed.
			add
			{
				// Locking the instance keeps the lazy Init, the Advise and the list update
				// together, so concurrent adds to any of these events cannot both run Init or
				// interleave list changes.
				lock(this)
				{
					// m_ConnectionPoint is null both before the first add and after the last
					// remove released it; in either case Init looks it up again.
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					// Advise registers the helper with the COM object and writes the cookie into
					// the helper's m_dwCookie; that cookie is the handle Unadvise needs later. If
					// Advise throws, the helper is never added to the list.
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					// Only this event's field on the helper is set; its other delegate fields stay
					// null, which lets the remove accessors of other events skip it.
					helper.m_ConnectedDelegate = value;
					// The list keeps the helper reachable and holds its cookie until the matching
					// remove.
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Removal matches on this event's field only, removes the first match and stops; a
			// handler that was never added, or was already removed, leaves everything unchanged.
			remove
			{
				lock(this)
				{
					// Null means no handler has been added since construction or since the last
					// one was removed, so there is nothing to unregister.
					if (m_aEventSinkHelpers == null) return;
					// size is read before RemoveAt, so it still counts the helper being removed;
					// size == 1 below means that helper was the only one left.
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						// The null check skips helpers registered for other events, whose
						// Connected field was never set.
						if ((helper.m_ConnectedDelegate != null) && ( helper.m_ConnectedDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// The cookie stored at Advise time identifies this sink to the
							// connection point; after Unadvise the connection point no longer
							// holds this helper as a sink.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Example: with two Connected handlers, removing the first sees size 2
							// and keeps the connection point; removing the second sees size 1 and
							// releases it. Helpers of other events count too, so the connection
							// point stays while any remain.
							if (size == 1)
							{
								// The wrapper's reference is released only once the list is empty,
								// because every remaining helper still needs m_ConnectionPoint for
								// its own Unadvise.
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Clearing both fields restores the state Init expects: the next
								// add sees a null m_ConnectionPoint and rebuilds both.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Stopping at the first match means one remove undoes exactly one add,
							// and the loop never reads the list after RemoveAt has shifted and
							// shortened it below size.
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when a client disconnects from a server.
		/// </summary>
		public event _INorneLorVNCViewerEvents_DisconnectedEventHandler Disconnected
		{
			// Same steps as Connected: lazy Init under the lock, one new helper per handler,
			// Advise, then the handler stored in m_DisconnectedDelegate.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_DisconnectedDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Only m_DisconnectedDelegate is searched, so the same handler added to another event
			// is not touched here.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_DisconnectedDelegate != null) && ( helper.m_DisconnectedDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Example: with one Connected helper and one Disconnected helper in
							// the list, removing the Disconnected handler sees size 2 and leaves
							// the connection point open for the Connected one.
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when the <code>NorneLorVNCViewer</code> has received (or changed) the dimension of the server screen.
		/// </summary>
		public event _INorneLorVNCViewerEvents_ServerDimensionEventHandler ServerDimension
		{
			// Subscribing here opens the connection point if no other event has a handler yet; the
			// helper's m_ServerDimensionDelegate receives the handler.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_ServerDimensionDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Removing a ServerDimension handler releases the connection point only when its
			// helper is the last one of any event in the list.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_ServerDimensionDelegate != null) && ( helper.m_ServerDimensionDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when the screen of the controlled computer changes.
		/// </summary>
		public event _INorneLorVNCViewerEvents_ScreenUpdatedEventHandler ScreenUpdated
		{
			// Each ScreenUpdated subscription costs one Advise call and one helper, so repeated
			// add and remove pairs repeat the COM registration each time.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_ScreenUpdatedDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Matching uses Delegate.Equals, so a new delegate built over the same target and
			// method still finds and removes an earlier subscription.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_ScreenUpdatedDelegate != null) && ( helper.m_ScreenUpdatedDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when the <code>NorneLorVNCViewer</code> starts connecting or a connection has been established.
		/// </summary>
		public event _INorneLorVNCViewerEvents_ConnectingEventHandler Connecting
		{
			// The handler is stored only after Advise returns; m_ConnectingDelegate is the single
			// field this accessor sets on the helper.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_ConnectingDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// The lock keeps the list from changing between the Count read and the loop, so size
			// stays valid for every index visited.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_ConnectingDelegate != null) && ( helper.m_ConnectingDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when a client request that the viewer should be shown.
		/// </summary>
		public event _INorneLorVNCViewerEvents_RequestShowEventHandler RequestShow
		{
			// One helper per RequestShow handler, kept in the shared list with the helpers of
			// every other event.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_RequestShowDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Removes the first helper whose m_RequestShowDelegate equals the handler; unmatched
			// handlers are ignored without error.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_RequestShowDelegate != null) && ( helper.m_RequestShowDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when a client request that the viewer should be hidden.
		/// </summary>
		public event _INorneLorVNCViewerEvents_RequestHideEventHandler RequestHide
		{
			// Follows the same lazy Init, Advise and list steps as the other add accessors,
			// storing the handler in m_RequestHideDelegate.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_RequestHideDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// If this is the last helper in the list, the connection point is released and both
			// fields go back to null.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_RequestHideDelegate != null) && ( helper.m_RequestHideDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when the user accepted the viewer connection.
		/// </summary>
		public event _INorneLorVNCViewerEvents_ConnectionAcceptedEventHandler ConnectionAccepted
		{
			// The handler goes into m_ConnectionAcceptedDelegate of a newly advised helper.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_ConnectionAcceptedDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Helpers with a null m_ConnectionAcceptedDelegate belong to other events and are
			// passed over.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_ConnectionAcceptedDelegate != null) && ( helper.m_ConnectionAcceptedDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when authentication failed.
		/// </summary>
		public event _INorneLorVNCViewerEvents_AuthenticationFailedEventHandler AuthenticationFailed
		{
			// Adds an AuthenticationFailed handler through its own helper and cookie.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_AuthenticationFailedDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Only the first helper whose m_AuthenticationFailedDelegate matches is unadvised; any
			// duplicates stay registered.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_AuthenticationFailedDelegate != null) && ( helper.m_AuthenticationFailedDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when chat session has started.
		/// </summary>
		public event _INorneLorVNCViewerEvents_OnChatSessionStartedEventHandler OnChatSessionStarted
		{
			// Stores the handler in m_OnChatSessionStartedDelegate after registering a new helper.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnChatSessionStartedDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Releasing happens here only when size was 1 before removal, whichever event added
			// the remaining helpers.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_OnChatSessionStartedDelegate != null) && ( helper.m_OnChatSessionStartedDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when chat session has ended.
		/// </summary>
		public event _INorneLorVNCViewerEvents_OnChatSessionEndedEventHandler OnChatSessionEnded
		{
			// Same pattern for m_OnChatSessionEndedDelegate: Init if needed, Advise, store, add to
			// the list.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnChatSessionEndedDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// A null list returns at once, so removing after everything was released does nothing.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_OnChatSessionEndedDelegate != null) && ( helper.m_OnChatSessionEndedDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when the viewer is sending a chat message.
		/// </summary>
		public event _INorneLorVNCViewerEvents_OnChatMessageSendEventHandler OnChatMessageSend
		{
			// The helper's m_OnChatMessageSendDelegate receives the handler; other events' fields
			// stay null.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnChatMessageSendDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Matches on m_OnChatMessageSendDelegate and unadvises the first helper found.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_OnChatMessageSendDelegate != null) && ( helper.m_OnChatMessageSendDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when a chat message is received
		/// </summary>
		public event _INorneLorVNCViewerEvents_OnChatMessageReceivedEventHandler OnChatMessageReceived
		{
			// Registers a new helper for OnChatMessageReceived and keeps its cookie in the shared
			// list.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnChatMessageReceivedDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Removal leaves helpers of other events in place and keeps the connection point while
			// any remain.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_OnChatMessageReceivedDelegate != null) && ( helper.m_OnChatMessageReceivedDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when the disable remote input status has changed.
		/// </summary>
		public event _INorneLorVNCViewerEvents_OnDisableRemoteInputChangedEventHandler OnDisableRemoteInputChanged
		{
			// The handler lands in m_OnDisableRemoteInputChangedDelegate of a newly advised
			// helper.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnDisableRemoteInputChangedDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Searches m_OnDisableRemoteInputChangedDelegate only; the first equal handler is
			// unadvised and removed.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_OnDisableRemoteInputChangedDelegate != null) && ( helper.m_OnDisableRemoteInputChangedDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when client is auto-reconnecting to host.
		/// </summary>
		public event _INorneLorVNCViewerEvents_OnAutoReconnectingEventHandler OnAutoReconnecting
		{
			// Adds a helper for OnAutoReconnecting; a null m_ConnectionPoint first triggers Init.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnAutoReconnectingDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// Unadvises the first matching helper and releases the connection point if it was the
			// only one.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_OnAutoReconnectingDelegate != null) && ( helper.m_OnAutoReconnectingDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised when there is any mouse movement.
		/// </summary>
		public event _INorneLorVNCViewerEvents_OnMouseMoveEventHandler OnMouseMove
		{
			// OnMouseMove subscribes through a dedicated helper like every other event here, under
			// the same instance lock.
			add
			{
				lock(this)
				{
					if (m_ConnectionPoint == null)
						Init();

					_INorneLorVNCViewerEvents_SinkHelper helper = new _INorneLorVNCViewerEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnMouseMoveDelegate = value;
					m_aEventSinkHelpers.Add(helper);
				}
			}
			// After this remove, if no helpers remain, both shared fields are null until the next
			// add calls Init.
			remove
			{
				lock(this)
				{
					if (m_aEventSinkHelpers == null) return;
					int size = m_aEventSinkHelpers.Count;
					for (int index = 0; index < size; index++)
					{
						_INorneLorVNCViewerEvents_SinkHelper helper = (_INorneLorVNCViewerEvents_SinkHelper) m_aEventSinkHelpers[index];
						if ((helper.m_OnMouseMoveDelegate != null) && ( helper.m_OnMouseMoveDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (size == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	#endregion

		/// <summary>
		/// The cast throws InvalidCastException at construction if the object is not a connection
		/// point container; the connection point itself is looked up only on the first add.
		/// </summary>
		public _INorneLorVNCViewerEvents_EventProvider(object container) { m_ConnectionPointContainer = (IConnectionPointContainer)container; }

		// IDisposable member
		public void Dispose() { Finalize(); GC.SuppressFinalize(this); }
	}

}
