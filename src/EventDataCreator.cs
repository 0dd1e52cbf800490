/*
 * Declares no members and holds no state.
 */
using UnityEngine;

public class EventDataCreator
{
}
