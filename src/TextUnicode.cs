using System;
using System.Collections.Generic;
using UnityEngine;

public class TextUnicode : UnityEngine.UI.Text { }
