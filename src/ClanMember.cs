/*
 * A clan member as the server lists it, matched by player id.
 */
using System;

[Serializable]
public class ClanMember
{
	public string id;
}
