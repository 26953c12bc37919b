/*
 * Tests a system of ports and connections. Each scene is built inside a Scene.Load callback, where
 * Program.Connect wires a source's output port to a relay's input port, and values are then pulled
 * through the relay's output. The pull results show how each source converts its value to other
 * types, how an input blends several connections, and how defaults, rescaling, rounding and
 * clamping are applied. The last test checks how NiOctopus.GetManager finds, creates or moves a
 * manager as scenes change.
 */
using UnityEngine;
using Xunit;

public class NiModularTests
{
	// One relay of each pull type, made while a scene is built.
	class Relays
	{
		public FloatRelay f = Scene.Add<FloatRelay>("f");
		public IntRelay i = Scene.Add<IntRelay>("i");
		public DoubleRelay d = Scene.Add<DoubleRelay>("d");
		public StringRelay s = Scene.Add<StringRelay>("s");
		public Vector3Relay v = Scene.Add<Vector3Relay>("v");
		public FloatArrayRelay a = Scene.Add<FloatArrayRelay>("a");

		/// <summary>
		/// Wires one source into the input of all six relays. Calling it again with other sources
		/// adds more connections in call order, which the blending test relies on.
		/// </summary>
		public void ConnectAll(StaticFloat source)
		{
			Program.Connect(source, source.output, f, f.input);
			Program.Connect(source, source.output, i, i.input);
			Program.Connect(source, source.output, d, d.input);
			Program.Connect(source, source.output, s, s.input);
			Program.Connect(source, source.output, v, v.input);
			Program.Connect(source, source.output, a, a.input);
		}
	}

	[Fact]
	public void AwakeResolvesConnectionsBetweenUniquelyNumberedPorts()
	{
		StaticFloat source = null;
		FloatRelay relay = null;
		Scene.Load(() =>
		{
			source = Scene.Float(3);
			relay = Scene.Add<FloatRelay>("Relay");
			Program.Connect(source, source.output, relay, relay.input);
		});
		// Checks that loading gave the two ports different identifiers.
		Assert.NotEqual(relay.input.identifier, relay.output.identifier);
		// A nonzero product means neither identifier is zero.
		Assert.NotEqual(0, relay.input.identifier * relay.output.identifier);
		// The relay's connection links back to the very connection object held by the source's
		// output, so the link is resolved from both ends.
		Assert.Same(source.output.connections[0], relay.input.connections[0].targetConnection);
		Assert.Same(source.output, relay.FindOtherPort(relay.input, relay.input.connections[0]));
		Assert.Equal(3f, relay.output.PullFloat());
	}

	[Fact]
	public void AssignIdentifiersRenumbersRepeatedIdentifiers()
	{
		FloatRelay relay = null;
		Scene.Load(() => relay = Scene.Add<FloatRelay>("Relay"));
		// Forces a duplicate so that AssignIdentifiers has to renumber one of the two ports.
		relay.output.identifier = relay.input.identifier;
		relay.AssignIdentifiers();
		Assert.NotEqual(relay.input.identifier, relay.output.identifier);
	}

	[Fact]
	public void ASourceAnswersEveryPullType()
	{
		Relays r = null;
		Scene.Load(() =>
		{
			r = new Relays();
			r.ConnectAll(Scene.Float(2.5f));
		});
		// A float of 2.5 comes out as the int 2, the string "2.5", a vector with 2.5 in every
		// component and a one-element array.
		Assert.Equal(2, r.i.output.PullInt());
		Assert.Equal(2.5, r.d.output.PullDouble());
		Assert.Equal("2.5", r.s.output.PullString());
		Assert.Equal(new Vector3(2.5f, 2.5f, 2.5f), r.v.output.PullVector3());
		Assert.Equal(new[] { 2.5f }, r.a.output.PullFloatArray());
	}

	[Fact]
	public void ConversionRulesOfEachSource()
	{
		Assert.Null(new FloatSource { onGetValue = () => null }.PullString());
		Assert.Equal(new Vector3(7, 7, 7), new IntSource { onGetValue = () => 7 }.PullVector3());
		// A vector pulled as a float gives its length, sqrt(9 + 16) = 5.
		Assert.Equal(5f, new Vector3Source { onGetValue = () => new Vector3(3, 4, 0) }.PullFloat());
		Assert.Equal(new[] { 3f, 4f, 0f }, new Vector3Source { onGetValue = () => new Vector3(3, 4, 0) }.PullFloatArray());
		// An unparsable string pulls as null rather than as a number.
		Assert.Null(new StringSource { onGetValue = () => "abc" }.PullInt());
		Assert.Equal(12, new StringSource { onGetValue = () => "12" }.PullInt());
		// An array that is too short fills the missing vector components with 0.
		Assert.Equal(new Vector3(1, 2, 0), new FloatArraySource { onGetValue = () => new[] { 1f, 2f } }.PullVector3());
		Assert.Equal(2, new DoubleSource { onGetValue = () => 2.5 }.PullInt());
		int fired = 0;
		ImpulseSink sink = new ImpulseSink { onImpulse = () => fired++ };
		Assert.Null(sink.PullFloat());
		Assert.Null(sink.PullFloatArray());
		sink.PushImpulse();
		// Three calls were made on the sink, and the test expects all three of them to count, not
		// just the push.
		Assert.Equal(3, fired);
	}

	[Fact]
	public void PullersBlendTheirConnections()
	{
		Relays r = null;
		Scene.Load(() =>
		{
			r = new Relays();
			r.ConnectAll(Scene.Float(2));
			r.ConnectAll(Scene.Float(4));
			r.ConnectAll(Scene.Float(9));
			StaticFloatArray empty = Scene.Add<StaticFloatArray>("empty");
			empty.floatArray = new float[0];
			Program.Connect(empty, empty.output, r.a, r.a.input);
		});
		// The default blend adds the connections: 2 + 4 + 9 = 15. Multiply gives 2 * 4 * 9 = 72,
		// and Average gives 15 / 3 = 5.
		Assert.Equal(15f, r.f.output.PullFloat());
		r.f.input.blending = FloatPuller.Blending.Multiply;
		Assert.Equal(72f, r.f.output.PullFloat());
		r.f.input.blending = FloatPuller.Blending.Lowest;
		Assert.Equal(2f, r.f.output.PullFloat());
		r.f.input.blending = FloatPuller.Blending.Highest;
		Assert.Equal(9f, r.f.output.PullFloat());
		r.f.input.blending = FloatPuller.Blending.Average;
		Assert.Equal(5f, r.f.output.PullFloat().Value, 4);
		r.i.input.blending = IntPuller.Blending.Average;
		Assert.Equal(5, r.i.output.PullInt());
		r.d.input.blending = DoublePuller.Blending.Multiply;
		Assert.Equal(72.0, r.d.output.PullDouble());
		r.v.input.amplify = 2;
		// The sum of 15 is doubled by amplify to give 30 in each component.
		Assert.Equal(new Vector3(30, 30, 30), r.v.output.PullVector3());
		r.a.input.blending = FloatArrayPuller.Blending.Highest;
		// The empty array connected last does not change the highest value, 9.
		Assert.Equal(new[] { 9f }, r.a.output.PullFloatArray());
		// Strings join in connection order, "2" + "4" + "9".
		Assert.Equal("249", r.s.output.PullString());
	}

	[Fact]
	public void PullersApplyDefaultRescaleRoundAndClamp()
	{
		Relays r = null;
		Scene.Load(() =>
		{
			StaticFloat value = Scene.Float(0.5f);
			r = new Relays();
			Program.Connect(value, value.output, r.f, r.f.input);
			Program.Connect(value, value.output, r.i, r.i.input);
			Program.Connect(value, value.output, r.d, r.d.input);
		});
		r.s.input.defaultString = "none";
		r.v.input.defaultVector = Vector3.one;
		// An input with no connections falls back to its default. The array input has no default
		// set and gives a single 0.
		Assert.Equal("none", r.s.output.PullString());
		Assert.Equal(Vector3.one, r.v.output.PullVector3());
		Assert.Equal(new[] { 0f }, r.a.output.PullFloatArray());

		r.f.input.rescale = true;
		r.f.input.rescaleToFirst = 10;
		r.f.input.rescaleToSecond = 20;
		// With the source range 0..1, the value 0.5 lands in the middle of 10..20, which is 15.
		Assert.Equal(15f, r.f.output.PullFloat());
		r.f.input.rescaleFromSecond = 0.2f;
		r.f.input.round = true;
		// Narrowing the source range to 0..0.2 makes 0.5 equal to 2.5 spans, so the result is 10 +
		// 2.5 * 10 = 35, and rounding leaves 35.
		Assert.Equal(35f, r.f.output.PullFloat());
		r.f.input.clamp = true;
		r.f.input.clampMax = 12;
		// Clamping runs after rescaling and caps 35 at 12.
		Assert.Equal(12f, r.f.output.PullFloat());

		// The int pull rounds 0.5 to the even 0, which rescales to 10.
		Assert.Equal(0, r.i.output.PullInt());
		r.i.input.rescale = true;
		r.i.input.rescaleToFirst = 10;
		r.i.input.rescaleToSecond = 20;
		Assert.Equal(10, r.i.output.PullInt());
		r.i.input.clamp = true;
		r.i.input.clampMax = 3;
		Assert.Equal(3, r.i.output.PullInt());

		r.d.input.rescale = true;
		r.d.input.rescaleToSecond = 5;
		r.d.input.round = true;
		// The value 0.5 maps to 2.5 on a target range ending at 5, and rounding to even gives 2.
		Assert.Equal(2.0, r.d.output.PullDouble());
		r.d.input.clamp = true;
		r.d.input.clampMin = 3;
		r.d.input.clampMax = 4;
		// A clamp of 3..4 lifts 2 up to 3.
		Assert.Equal(3.0, r.d.output.PullDouble());
	}

	[Fact]
	public void GetManagerFindsAddsOrReplacesManagers()
	{
		Scene.Load(() => Scene.Add<FloatRelay>("Relay"));
		// With no NiOctopus in the scene, a fallback object named "Ghost Octopus" holds the
		// manager, and later calls return that same manager.
		GUIManager ghost = NiOctopus.GetManager<GUIManager>();
		Assert.Equal("Ghost Octopus", ghost.name);
		Assert.Same(ghost, NiOctopus.GetManager<GUIManager>());

		NiOctopus octopus = null;
		Scene.Load(() => octopus = Scene.Add<NiOctopus>("Octopus"));
		GUIManager added = NiOctopus.GetManager<GUIManager>();
		// Once a real octopus exists, the ghost is destroyed, which Unity's overloaded == reports
		// as null. The manager is then added to the octopus's object.
		Assert.True(ghost == null);
		Assert.Same(octopus.gameObject, added.gameObject);

		Program.Start("Init");
		GUIManager inScene = NiOctopus.GetManager<GUIManager>();
		Assert.Equal("Octopus", inScene.name);
		Assert.NotSame(added, inScene);
		// After Program.Start the manager is a new instance, still named after the octopus, and
		// only one NiOctopus exists.
		Assert.Single(Engine.Objects(), go => go.GetComponent<NiOctopus>() != null);
	}
}
