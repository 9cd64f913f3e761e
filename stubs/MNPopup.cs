// Stand-in for the native popup plug-in (MNPopup): Show prints the title and the message.
using System;
using UnityEngine;

public class MNPopup
{
	readonly string title, message;
	public MNPopup(string title, string message) { this.title = title; this.message = message; }
	public void AddAction(string title, Action action) { }
	public void AddDismissListener(Action action) { }
	public void Show() => Engine.Print("popup: " + title + " / " + message);
}
