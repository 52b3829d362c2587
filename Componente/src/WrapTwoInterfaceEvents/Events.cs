/*
 * Two interfaces that each declare an EventHandler event named OnDraw.
 */
using System;

namespace WrapTwoInterfaceEvents
{
	public interface IDrawingObject
	{
		event EventHandler OnDraw;
	}

	public interface IShape
	{
		event EventHandler OnDraw;
	}


}
