/*
 * Test ISessionProvider that returns the constant "Session" for any device id.
 */
using System;

namespace Suica.Model.Encryption
{
	public class MockSessionProvider : ISessionProvider
	{
		public string GenerateSession(Guid deviceId) => "Session";
	}
}
