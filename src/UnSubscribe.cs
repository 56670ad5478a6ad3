/*
 * Declares an attribute type with no members, usable as a marker.
 */
using System;

public class UnSubscribe : Attribute
{}
