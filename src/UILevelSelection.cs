/*
 * Declares a panel that listens for events but adds no members.
 */
using UnityEngine;
using UnityEngine.UI;
using LorbeNia;
using Facebook.Unity;
using NormenoFacebook;


public class UILevelSelection : Panel, EventListener
{
}
