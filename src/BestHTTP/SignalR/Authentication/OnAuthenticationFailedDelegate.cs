namespace BestHTTP.SignalR.Authentication
{
	/// <summary>
	/// SignalR callback for when an authentication provider fails, with a reason.
	/// </summary>
	public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
}
