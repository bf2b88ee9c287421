/*
 * Enumerates a reset, coffee-making steps and avatar states as events, and pairs an instance name
 * and event with the handler that belongs to them.
 */
using System;

public enum CustomEvent
{
	Reset,
	OPEN_filterdoor,
	SET_filter,
	POUR_powder,
	CLOSE_filterdoor,
	POUR_water,
	SET_pot,
	MAKE_coffee,
	POUR_coffee,
	PUT_suger,
	POUR_milk,
	AvatarIdle,
	AvatarWalk,
	AvatarAppeal,
	AvatarNotReach,
	AvatarPushing,
	AvatarPulling,
}

internal struct EventList
{
	public string instanceName;
	public CustomEvent cEventName;
	public EventHandler eHandler;
}
