using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ViewerX
{
	/// <summary>
	/// Numeric values cross to the control as integers and must stay as given.
	/// </summary>
	public enum AuthenticationStage
	{
		AS_PROXY = 0,
		AS_SERVER = 1
	}

	public enum AutoReconnectContinueState
	{
		ARCS_CONTINUE = 0,
		ARCS_STOP = 1
	}

	/// <summary>
	/// Event source interface of the viewer control, called through IDispatch; each DispId has to
	/// match the control's type library, so renumbering or reordering breaks event delivery.
	/// </summary>
	[ComImport]
	[Guid("301C38CE-584C-4E08-A545-140A08892FB0")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _INorneLorVNCViewerEvents
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Connected();

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Disconnected();

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ServerDimension([In] int nWidth, [In] int nHeight);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ScreenUpdated();

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Connecting();

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RequestShow();

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RequestHide();

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ConnectionAccepted([In][MarshalAs(UnmanagedType.BStr)] string bstrServerAddress);

		/// <summary>
		/// The out flag goes back to the control; true cancels the login and stops it asking for
		/// the password again.
		/// </summary>
		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AuthenticationFailed([In] AuthenticationStage stage, out bool pbCancelAndDontPromptForPassword);

		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void OnChatSessionStarted();

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void OnChatSessionEnded();

		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void OnChatMessageSend([In][MarshalAs(UnmanagedType.BStr)] string messageText);

		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void OnChatMessageReceived([In][MarshalAs(UnmanagedType.BStr)] string messageText);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void OnDisableRemoteInputChanged([In] bool remoteInputEnabled);

		/// <summary>
		/// The returned state tells the control whether to keep retrying; attemptCount comes from
		/// the control.
		/// </summary>
		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void OnAutoReconnecting([In] int attemptCount, out AutoReconnectContinueState pArcContinueStatus);

		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void OnMouseMove([In] int x, [In] int y);
	}

	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed partial class _INorneLorVNCViewerEvents_SinkHelper : _INorneLorVNCViewerEvents
	{
		/// <summary>
		/// Each forwarder reads its delegate field once in the test and again in the call, so
		/// clearing the field between the two would throw.
		/// </summary>
		public void Connected()
		{
			if (m_ConnectedDelegate != null)
				m_ConnectedDelegate();
		}

		public void Disconnected()
		{
			if (m_DisconnectedDelegate != null)
				m_DisconnectedDelegate();
		}

		public void ServerDimension(int nWidth, int nHeight)
		{
			if (m_ServerDimensionDelegate != null)
				m_ServerDimensionDelegate(nWidth, nHeight);
		}

		public void ScreenUpdated()
		{
			if (m_ScreenUpdatedDelegate != null)
				m_ScreenUpdatedDelegate();
		}

		public void Connecting()
		{
			if (m_ConnectingDelegate != null)
				m_ConnectingDelegate();
		}

		public void RequestShow()
		{
			if (m_RequestShowDelegate != null)
				m_RequestShowDelegate();
		}

		public void RequestHide()
		{
			if (m_RequestHideDelegate != null)
				m_RequestHideDelegate();
		}

		public void ConnectionAccepted(string bstrServerAddress)
		{
			if (m_ConnectionAcceptedDelegate != null)
				m_ConnectionAcceptedDelegate(bstrServerAddress);
		}

		/// <summary>
		/// Without a handler the out value is false, so the control's own password prompt stays in
		/// play.
		/// </summary>
		public void AuthenticationFailed(AuthenticationStage stage, out bool pbCancelAndDontPromptForPassword)
		{
			if (m_AuthenticationFailedDelegate != null)
				m_AuthenticationFailedDelegate(stage, out pbCancelAndDontPromptForPassword);
			else
				pbCancelAndDontPromptForPassword = false;
		}

		public void OnChatSessionStarted()
		{
			if (m_OnChatSessionStartedDelegate != null)
				m_OnChatSessionStartedDelegate();
		}

		public void OnChatSessionEnded()
		{
			if (m_OnChatSessionEndedDelegate != null)
				m_OnChatSessionEndedDelegate();
		}

		public void OnChatMessageSend(string messageText)
		{
			if (m_OnChatMessageSendDelegate != null)
				m_OnChatMessageSendDelegate(messageText);
		}

		public void OnChatMessageReceived(string messageText)
		{
			if (m_OnChatMessageReceivedDelegate != null)
				m_OnChatMessageReceivedDelegate(messageText);
		}

		public void OnDisableRemoteInputChanged(bool remoteInputEnabled)
		{
			if (m_OnDisableRemoteInputChangedDelegate != null)
				m_OnDisableRemoteInputChangedDelegate(remoteInputEnabled);
		}

		/// <summary>
		/// Without a handler the out value is ARCS_CONTINUE, so reconnect attempts go on until a
		/// handler returns ARCS_STOP.
		/// </summary>
		public void OnAutoReconnecting(int attemptCount, out AutoReconnectContinueState pArcContinueStatus)
		{
			if (m_OnAutoReconnectingDelegate != null)
				m_OnAutoReconnectingDelegate(attemptCount, out pArcContinueStatus);
			else
				pArcContinueStatus = AutoReconnectContinueState.ARCS_CONTINUE;
		}

		public void OnMouseMove(int x, int y)
		{
			if (m_OnMouseMoveDelegate != null)
				m_OnMouseMoveDelegate(x, y);
		}

		/// <summary>
		/// Only built inside this assembly. All fields start cleared, and a zero cookie means the
		/// sink is not yet registered with the control.
		/// </summary>
		internal _INorneLorVNCViewerEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_ConnectedDelegate = null;
			m_DisconnectedDelegate = null;
			m_ServerDimensionDelegate = null;
			m_ScreenUpdatedDelegate = null;
			m_ConnectingDelegate = null;
			m_RequestShowDelegate = null;
			m_RequestHideDelegate = null;
			m_ConnectionAcceptedDelegate = null;
			m_AuthenticationFailedDelegate = null;
			m_OnChatSessionStartedDelegate = null;
			m_OnChatSessionEndedDelegate = null;
			m_OnChatMessageSendDelegate = null;
			m_OnChatMessageReceivedDelegate = null;
			m_OnDisableRemoteInputChangedDelegate = null;
			m_OnAutoReconnectingDelegate = null;
			m_OnMouseMoveDelegate = null;
		}
	}
}
