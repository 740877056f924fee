/*
 * Defines a login step: Login takes a CredentialStore and returns a bool, and results reach
 * callers through registered success, failure, fault and pyrrhic callbacks.
 */
using System;

namespace BattleTech.Save
{
	public interface ILoginStrategy
	{
		bool Login(CredentialStore authenticationDetails);

		void RegisterSuccessCallback(Action<LoginResult> successCallback);

		void RegisterFailureCallback(Action<string> failureCallback);

		void RegisterFaultCallback(Action<string> faultCallback);

		void RegisterPyrrhicCallback(Action<string, bool> pyrrhicCallback);
	}
}
