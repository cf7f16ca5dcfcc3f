using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ViewerX
{
	/// <summary>
	/// How the viewer fits the remote screen into its window; the value crosses to the control as an
	/// integer.
	/// </summary>
	public enum ScreenStretchMode
	{
		/// <summary>
		/// Because the value crosses as an integer, renumbering a member changes what the control
		/// receives.
		/// </summary>
		SSM_ASPECT = 0
	}

	public delegate void _INorneLorVNCViewerEvents_ConnectedEventHandler();
	public delegate void _INorneLorVNCViewerEvents_DisconnectedEventHandler();
	public delegate void _INorneLorVNCViewerEvents_ServerDimensionEventHandler(int nWidth, int nHeight);
	public delegate void _INorneLorVNCViewerEvents_ScreenUpdatedEventHandler();
	public delegate void _INorneLorVNCViewerEvents_ConnectingEventHandler();
	public delegate void _INorneLorVNCViewerEvents_RequestShowEventHandler();
	public delegate void _INorneLorVNCViewerEvents_RequestHideEventHandler();
	public delegate void _INorneLorVNCViewerEvents_ConnectionAcceptedEventHandler(string bstrServerAddress);
	public delegate void _INorneLorVNCViewerEvents_AuthenticationFailedEventHandler(AuthenticationStage stage, out bool pbCancelAndDontPromptForPassword);
	public delegate void _INorneLorVNCViewerEvents_OnChatSessionStartedEventHandler();
	public delegate void _INorneLorVNCViewerEvents_OnChatSessionEndedEventHandler();
	public delegate void _INorneLorVNCViewerEvents_OnChatMessageSendEventHandler(string messageText);
	public delegate void _INorneLorVNCViewerEvents_OnChatMessageReceivedEventHandler(string messageText);
	public delegate void _INorneLorVNCViewerEvents_OnDisableRemoteInputChangedEventHandler(bool remoteInputEnabled);
	public delegate void _INorneLorVNCViewerEvents_OnAutoReconnectingEventHandler(int attemptCount, out AutoReconnectContinueState pArcContinueStatus);
	public delegate void _INorneLorVNCViewerEvents_OnMouseMoveEventHandler(int x, int y);

	public sealed partial class _INorneLorVNCViewerEvents_SinkHelper
	{
		/// <summary>
		/// Finalize passes this cookie to Unadvise to detach the sink.
		/// </summary>
		public int m_dwCookie;
		public _INorneLorVNCViewerEvents_ConnectedEventHandler m_ConnectedDelegate;
		public _INorneLorVNCViewerEvents_DisconnectedEventHandler m_DisconnectedDelegate;
		public _INorneLorVNCViewerEvents_ServerDimensionEventHandler m_ServerDimensionDelegate;
		public _INorneLorVNCViewerEvents_ScreenUpdatedEventHandler m_ScreenUpdatedDelegate;
		public _INorneLorVNCViewerEvents_ConnectingEventHandler m_ConnectingDelegate;
		public _INorneLorVNCViewerEvents_RequestShowEventHandler m_RequestShowDelegate;
		public _INorneLorVNCViewerEvents_RequestHideEventHandler m_RequestHideDelegate;
		public _INorneLorVNCViewerEvents_ConnectionAcceptedEventHandler m_ConnectionAcceptedDelegate;
		public _INorneLorVNCViewerEvents_AuthenticationFailedEventHandler m_AuthenticationFailedDelegate;
		public _INorneLorVNCViewerEvents_OnChatSessionStartedEventHandler m_OnChatSessionStartedDelegate;
		public _INorneLorVNCViewerEvents_OnChatSessionEndedEventHandler m_OnChatSessionEndedDelegate;
		public _INorneLorVNCViewerEvents_OnChatMessageSendEventHandler m_OnChatMessageSendDelegate;
		public _INorneLorVNCViewerEvents_OnChatMessageReceivedEventHandler m_OnChatMessageReceivedDelegate;
		public _INorneLorVNCViewerEvents_OnDisableRemoteInputChangedEventHandler m_OnDisableRemoteInputChangedDelegate;
		public _INorneLorVNCViewerEvents_OnAutoReconnectingEventHandler m_OnAutoReconnectingDelegate;
		public _INorneLorVNCViewerEvents_OnMouseMoveEventHandler m_OnMouseMoveDelegate;
	}

	internal sealed partial class _INorneLorVNCViewerEvents_EventProvider
	{
		private IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Unadvises every sink still registered and drops the connection point; only a real COM
		/// object is released through the COM runtime.
		/// </summary>
		public void Finalize()
		{
			// Serializes with any other code that locks on this provider, so the sink list cannot
			// change while it is walked.
			lock(this)
			{
				// A null connection point means the provider is already torn down or was never
				// connected, so a repeat call returns at once.
				if (m_ConnectionPoint == null) return;
				// Every element must be a sink helper; anything else in the list throws
				// InvalidCastException here, before the fields are cleared.
				foreach (_INorneLorVNCViewerEvents_SinkHelper helper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(helper.m_dwCookie);
				// Marshal.ReleaseComObject throws ArgumentException for an object that is not a
				// COM object, so a managed connection point is only dropped, never released.
				if (Marshal.IsComObject(m_ConnectionPoint))
					Marshal.ReleaseComObject(m_ConnectionPoint);
				// Clearing both fields makes the null check above stop any later call, so no
				// cookie is unadvised twice.
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}
}
