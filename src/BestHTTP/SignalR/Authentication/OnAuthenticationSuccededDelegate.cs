namespace BestHTTP.SignalR.Authentication
{
	/// <summary>
	/// SignalR callback for when an authentication provider succeeds.
	/// </summary>
	public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);
}
