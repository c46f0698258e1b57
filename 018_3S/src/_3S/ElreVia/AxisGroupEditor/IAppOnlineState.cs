using System;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// The login state of one application, with events when it is logged in or about to be
	/// logged out.
	/// </summary>
	public interface IAppOnlineState
	{
		event EventHandler AfterLogin;

		event EventHandler BeforeLogout;

		bool IsLoggedIn { get; }
	}
}
