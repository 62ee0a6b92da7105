using System;
using Xunit;
using Xunit.Abstractions;

namespace Ralvelia.Tests
{
	public class Scratch : Play
	{
		ITestOutputHelper o;
		public Scratch(ITestOutputHelper o) { this.o = o; }
		[Fact]
		public void Explore()
		{
			var s = Start();
			s.Frames(60);
			o.WriteLine(s.game.game_state + " " + s.game.sub_state);
			s.Tap(370, 300);
			s.Frames(60);
			o.WriteLine(s.game.game_state + " " + s.game.sub_state);
		}
	}
}
