using UnityEngine;
using Xunit;

public class NiModularTests
{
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
		Assert.NotEqual(relay.input.identifier, relay.output.identifier);
		Assert.NotEqual(0, relay.input.identifier * relay.output.identifier);
		Assert.Same(source.output.connections[0], relay.input.connections[0].targetConnection);
		Assert.Same(source.output, relay.FindOtherPort(relay.input, relay.input.connections[0]));
		Assert.Equal(3f, relay.output.PullFloat());
	}

	[Fact]
	public void AssignIdentifiersRenumbersRepeatedIdentifiers()
	{
		FloatRelay relay = null;
		Scene.Load(() => relay = Scene.Add<FloatRelay>("Relay"));
		relay.output.identifier = relay.input.identifier;
		relay.AssignIdentifiers();
		Assert.NotEqual(relay.input.identifier, relay.output.identifier);
	}

	[Fact]
	public void ASourceAnswersEveryPullType()
	{
		StaticFloat source = null;
		IntRelay i = null;
		DoubleRelay d = null;
		StringRelay s = null;
		Vector3Relay v = null;
		FloatArrayRelay a = null;
		Scene.Load(() =>
		{
			source = Scene.Float(2.5f);
			i = Scene.Add<IntRelay>("i");
			d = Scene.Add<DoubleRelay>("d");
			s = Scene.Add<StringRelay>("s");
			v = Scene.Add<Vector3Relay>("v");
			a = Scene.Add<FloatArrayRelay>("a");
			Program.Connect(source, source.output, i, i.input);
			Program.Connect(source, source.output, d, d.input);
			Program.Connect(source, source.output, s, s.input);
			Program.Connect(source, source.output, v, v.input);
			Program.Connect(source, source.output, a, a.input);
		});
		Assert.Equal(2, i.output.PullInt());
		Assert.Equal(2.5, d.output.PullDouble());
		Assert.Equal("2.5", s.output.PullString());
		Assert.Equal(new Vector3(2.5f, 2.5f, 2.5f), v.output.PullVector3());
		Assert.Equal(new[] { 2.5f }, a.output.PullFloatArray());
	}

	[Fact]
	public void ConversionRulesOfEachSource()
	{
		Assert.Null(new FloatSource { onGetValue = () => null }.PullString());
		Assert.Equal(new Vector3(7, 7, 7), new IntSource { onGetValue = () => 7 }.PullVector3());
		Assert.Equal(5f, new Vector3Source { onGetValue = () => new Vector3(3, 4, 0) }.PullFloat());
		Assert.Equal(new[] { 3f, 4f, 0f }, new Vector3Source { onGetValue = () => new Vector3(3, 4, 0) }.PullFloatArray());
		Assert.Null(new StringSource { onGetValue = () => "abc" }.PullInt());
		Assert.Equal(12, new StringSource { onGetValue = () => "12" }.PullInt());
		Assert.Equal(new Vector3(1, 2, 0), new FloatArraySource { onGetValue = () => new[] { 1f, 2f } }.PullVector3());
		Assert.Equal(2, new DoubleSource { onGetValue = () => 2.5 }.PullInt());
		int fired = 0;
		ImpulseSink sink = new ImpulseSink { onImpulse = () => fired++ };
		Assert.Null(sink.PullFloat());
		Assert.Null(sink.PullFloatArray());
		sink.PushImpulse();
		Assert.Equal(3, fired);
	}

	[Fact]
	public void PullersBlendTheirConnections()
	{
		StaticFloat[] values = null;
		FloatRelay f = null;
		IntRelay i = null;
		DoubleRelay d = null;
		Vector3Relay v = null;
		FloatArrayRelay a = null;
		StringRelay s = null;
		Scene.Load(() =>
		{
			values = new[] { Scene.Float(2), Scene.Float(4), Scene.Float(9) };
			f = Scene.Add<FloatRelay>("f");
			i = Scene.Add<IntRelay>("i");
			d = Scene.Add<DoubleRelay>("d");
			v = Scene.Add<Vector3Relay>("v");
			a = Scene.Add<FloatArrayRelay>("a");
			s = Scene.Add<StringRelay>("s");
			foreach (StaticFloat value in values)
			{
				Program.Connect(value, value.output, f, f.input);
				Program.Connect(value, value.output, i, i.input);
				Program.Connect(value, value.output, d, d.input);
				Program.Connect(value, value.output, v, v.input);
				Program.Connect(value, value.output, a, a.input);
				Program.Connect(value, value.output, s, s.input);
			}
		});
		Assert.Equal(15f, f.output.PullFloat());
		f.input.blending = FloatPuller.Blending.Multiply;
		Assert.Equal(72f, f.output.PullFloat());
		f.input.blending = FloatPuller.Blending.Lowest;
		Assert.Equal(2f, f.output.PullFloat());
		f.input.blending = FloatPuller.Blending.Highest;
		Assert.Equal(9f, f.output.PullFloat());
		f.input.blending = FloatPuller.Blending.Average;
		Assert.Equal(5f, f.output.PullFloat().Value, 4);
		i.input.blending = IntPuller.Blending.Average;
		Assert.Equal(5, i.output.PullInt());
		d.input.blending = DoublePuller.Blending.Multiply;
		Assert.Equal(72.0, d.output.PullDouble());
		v.input.amplify = 2;
		Assert.Equal(new Vector3(30, 30, 30), v.output.PullVector3());
		a.input.blending = FloatArrayPuller.Blending.Highest;
		Assert.Equal(new[] { 9f }, a.output.PullFloatArray());
		Assert.Equal("249", s.output.PullString());
	}

	[Fact]
	public void PullersApplyDefaultRescaleRoundAndClamp()
	{
		StaticFloat value = null;
		FloatRelay f = null;
		IntRelay i = null;
		DoubleRelay d = null;
		StringRelay s = null;
		Vector3Relay v = null;
		FloatArrayRelay a = null;
		Scene.Load(() =>
		{
			value = Scene.Float(0.5f);
			f = Scene.Add<FloatRelay>("f");
			i = Scene.Add<IntRelay>("i");
			d = Scene.Add<DoubleRelay>("d");
			s = Scene.Add<StringRelay>("s");
			v = Scene.Add<Vector3Relay>("v");
			a = Scene.Add<FloatArrayRelay>("a");
			Program.Connect(value, value.output, f, f.input);
			Program.Connect(value, value.output, i, i.input);
			Program.Connect(value, value.output, d, d.input);
		});
		s.input.defaultString = "none";
		v.input.defaultVector = Vector3.one;
		Assert.Equal("none", s.output.PullString());
		Assert.Equal(Vector3.one, v.output.PullVector3());
		Assert.Equal(new[] { 0f }, a.output.PullFloatArray());

		f.input.rescale = true;
		f.input.rescaleToFirst = 10;
		f.input.rescaleToSecond = 20;
		Assert.Equal(15f, f.output.PullFloat());
		f.input.rescaleFromSecond = 0.2f;
		f.input.round = true;
		Assert.Equal(35f, f.output.PullFloat());
		f.input.clamp = true;
		f.input.clampMax = 12;
		Assert.Equal(12f, f.output.PullFloat());

		// The int pull rounds 0.5 to the even 0, which rescales to 10.
		Assert.Equal(0, i.output.PullInt());
		i.input.rescale = true;
		i.input.rescaleToFirst = 10;
		i.input.rescaleToSecond = 20;
		Assert.Equal(10, i.output.PullInt());
		i.input.clamp = true;
		i.input.clampMax = 3;
		Assert.Equal(3, i.output.PullInt());

		d.input.rescale = true;
		d.input.rescaleToSecond = 5;
		d.input.round = true;
		Assert.Equal(2.0, d.output.PullDouble());
		d.input.clamp = true;
		d.input.clampMin = 3;
		d.input.clampMax = 4;
		Assert.Equal(3.0, d.output.PullDouble());
	}

	[Fact]
	public void GetManagerFindsAddsOrReplacesManagers()
	{
		Scene.Load(() => Scene.Add<FloatRelay>("Relay"));
		GUIManager ghost = NiOctopus.GetManager<GUIManager>();
		Assert.Equal("Ghost Octopus", ghost.name);
		Assert.Same(ghost, NiOctopus.GetManager<GUIManager>());

		NiOctopus octopus = null;
		Scene.Load(() => octopus = Scene.Add<NiOctopus>("Octopus"));
		GUIManager added = NiOctopus.GetManager<GUIManager>();
		Assert.True(ghost == null);
		Assert.Same(octopus.gameObject, added.gameObject);

		Program.Start("Init");
		GUIManager inScene = NiOctopus.GetManager<GUIManager>();
		Assert.Equal("Octopus", inScene.name);
		Assert.NotSame(added, inScene);
		Assert.Single(Engine.Objects(), go => go.GetComponent<NiOctopus>() != null);
	}
}
