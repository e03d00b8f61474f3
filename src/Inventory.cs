using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Inventory
{
	public string Head = string.Empty;
	public string Body = string.Empty;
}
