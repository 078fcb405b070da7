/*
 * A prop type that adds no behaviour of its own to PropBase.
 */
using UnityEngine;

public class FollowAircraft : PropBase {
}
