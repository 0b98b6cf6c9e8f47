/*
 * Defines three constant string codes, each named for a platform.
 */
using Common.Base;
using UnityEngine;

public class PlatformCode
{
	public const string GUEST = "000";
	public const string FACEBOOK = "100";
	public const string GOOGLE = "101";
}
