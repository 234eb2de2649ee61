using System;
using UnityEngine;

namespace Ships
{
	/// <summary>
	/// Internal, so only code in this assembly can implement or call this interface.
	/// </summary>
	internal interface IExposionable
	{
		/// <summary>
		/// Object explosion
		/// </summary>
		GameObject explosion { get; }
	}
}
