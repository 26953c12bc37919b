/*
 * Builds small graphs of modular components in the tests' own scene, wires their ports with
 * Program.Connect, then pulls outputs, triggers impulse buttons or steps frames and checks what
 * arrives. Each test hands Scene.Load a builder that fills in locals the test reads once Load
 * returns, and Counter iterators count the impulses pushed into them through nextValue. GuiScene
 * lays out a button, two sliders and a thumbstick, so that the click tests can press them by
 * screen position. At places a component at a world position for the gizmo and path tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModuleTests
{
	static T At<T>(string name, Vector3 position) where T : Component
	{
		T c = Scene.Add<T>(name);
		c.transform.position = position;
		return c;
	}

	[Fact]
	public void GizmosDrawHalfLinesAndArrowsWhileShown()
	{
		StaticFloat a = null;
		Scene.Load(() =>
		{
			Scenes.Octopus();
			a = At<StaticFloat>("a", Vector3.zero);
			FloatRelay b = At<FloatRelay>("b", new Vector3(4, 0, 0));
			Program.Connect(a, a.output, b, b.input);
		});
		// The port's colour and arrow are changed after the load, and the next draw reflects them:
		// the connection is drawn as two half lines meeting at (2,0,0), the red half from a with
		// an arrow frustum at its middle pointing toward b, and the half from b in white.
		a.output.connectionColor = Color.red;
		a.output.drawArrow = NiModularBase.Port.DrawArrow.toward;
		List<string> drawn = Engine.DrawGizmos();
		Assert.Equal(new[]
		{
			"line (0.0, 0.0, 0.0) to (2.0, 0.0, 0.0) RGBA(1.000, 0.000, 0.000, 1.000)",
			"frustum at (1.0, 0.0, 0.0) toward (1.0, 0.0, 0.0) fov 25 RGBA(1.000, 0.000, 0.000, 1.000)",
			"line (4.0, 0.0, 0.0) to (2.0, 0.0, 0.0) RGBA(1.000, 1.000, 1.000, 1.000)"
		}, drawn);
		// Turning showConnections off on the manager leaves no gizmos at all.
		NiOctopus.GetManager<NiModularManager>().showConnections = false;
		Assert.Empty(Engine.DrawGizmos());
	}

	[Fact]
	public void ConstantsAnswerTheirValues()
	{
		StaticInt i = null;
		StaticDouble d = null;
		StaticString s = null;
		StaticVector3 v = null;
		StaticFloatArray a = null;
		Scene.Load(() =>
		{
			i = Scene.Add<StaticInt>("i");
			i.intValue = 3;
			d = Scene.Add<StaticDouble>("d");
			d.doubleValue = 0.25;
			s = Scene.Add<StaticString>("s");
			s.stringContent = "7";
			v = Scene.Add<StaticVector3>("v");
			v.vector3 = new Vector3(1, 2, 3);
			a = Scene.Add<StaticFloatArray>("a");
			a.floatArray = new[] { 4f, 5f };
		});
		Assert.Equal(3, i.output.PullInt());
		Assert.Equal(0.25, d.output.PullDouble());
		// The string "7" pulled as a float comes back as 7.
		Assert.Equal(7f, s.output.PullFloat());
		Assert.Equal(new Vector3(1, 2, 3), v.output.PullVector3());
		// The array output hands out the same array instance that was set, not a copy.
		Assert.Same(a.floatArray, a.output.PullFloatArray());
	}

	[Fact]
	public void CurveAndImpulseRelaysPassTheirInputOn()
	{
		FloatCurveRelay curve = null;
		ImpulseButton button = null;
		Iterator counter = null;
		Scene.Load(() =>
		{
			StaticFloat f = Scene.Float(0.5f);
			curve = Scene.Add<FloatCurveRelay>("curve");
			curve.curve = AnimationCurve.Linear(0, 0, 1, 10);
			Program.Connect(f, f.output, curve, curve.input);
			button = Scene.Add<ImpulseButton>("button");
			ImpulseRelay relay = Scene.Add<ImpulseRelay>("relay");
			Program.Connect(button, button.onButton, relay, relay.sink);
			counter = Counter.Make(relay, relay.pusher);
		});
		// The linear curve from (0,0) to (1,10) maps the input of 0.5 to 5.
		Assert.Equal(5f, curve.output.PullFloat().Value, 4);
		// Each trigger passes through the relay to the counter, so two triggers count 2.
		button.Trigger();
		button.Trigger();
		Assert.Equal(2, counter.nextValue);
	}

	[Fact]
	public void RandomModulesStayInTheirRanges()
	{
		RandomFloat f = null;
		RandomInt i = null;
		RandomFloatCurve c = null;
		ImpulseButton button = null;
		Iterator counter = null;
		Scene.Load(() =>
		{
			f = Scene.Add<RandomFloat>("f");
			f.minValue = 1;
			f.maxValue = 2;
			i = Scene.Add<RandomInt>("i");
			i.maxValue = 3;
			c = Scene.Add<RandomFloatCurve>("c");
			c.randomCurve = AnimationCurve.Linear(0, 5, 1, 6);
			button = Scene.Add<ImpulseButton>("button");
			RelayImpulseChance chance = Scene.Add<RelayImpulseChance>("chance");
			StaticFloat half = Scene.Float(0.5f);
			Program.Connect(half, half.output, chance, chance.chance);
			Program.Connect(button, button.onButton, chance, chance.sink);
			counter = Counter.Make(chance, chance.pusher);
		});
		// The seed is set after the load, just before the 400 draws, so the draws are the same on
		// every run.
		Random.seed = 3;
		HashSet<int> ints = new HashSet<int>();
		for (int n = 0; n < 400; n++)
		{
			Assert.InRange(f.output.PullFloat().Value, 1, 2);
			Assert.InRange(c.output.PullFloat().Value, 5, 6);
			ints.Add(i.output.PullInt().Value);
			button.Trigger();
		}
		// All of 0, 1 and 2 turn up, and the set equals exactly those three, so a maxValue of 3 is
		// never drawn.
		Assert.Equal(new[] { 0, 1, 2 }, ints.OrderBy(n => n));
		// A chance of 0.5 over 400 triggers passes about half of them, and the range of 150 to 250
		// allows for the spread.
		Assert.InRange(counter.nextValue, 150, 250);
	}

	[Fact]
	public void EventsPushOnStartUpdateFixedUpdateAndKeys()
	{
		Iterator start = null;
		Iterator update = null;
		Iterator fixedUpdate = null;
		Iterator anyKey = null;
		Scene.Load(() =>
		{
			OnStart s = Scene.Add<OnStart>("start");
			start = Counter.Make(s, s.onStart);
			OnUpdate u = Scene.Add<OnUpdate>("update");
			update = Counter.Make(u, u.onUpdate);
			OnFixedUpdate x = Scene.Add<OnFixedUpdate>("fixed");
			fixedUpdate = Counter.Make(x, x.onFixedUpdate);
			OnAnyKey k = Scene.Add<OnAnyKey>("key");
			anyKey = Counter.Make(k, k.onAnyKey);
		});
		// Over 60 frames OnStart pushes once and OnUpdate 60 times, while the count of fixed
		// updates is only held to between 49 and 51.
		Scene.Step(60);
		Assert.Equal(1, start.nextValue);
		Assert.Equal(60, update.nextValue);
		Assert.InRange(fixedUpdate.nextValue, 49, 51);
		// OnAnyKey pushes once when the first key goes down: the mouse button counts as a key, and
		// the two keys pressed while it is held push nothing more.
		Engine.SetKey("mouse 0", true);
		Scene.Step(1);
		Engine.SetKey("a", true);
		Engine.SetKey("mouse 1", true);
		Scene.Step(2);
		Assert.Equal(1, anyKey.nextValue);
		foreach (string key in new[] { "mouse 0", "a", "mouse 1" }) Engine.SetKey(key, false);
	}

	/// <summary>
	/// Presses and releases a mouse button at a screen point with a frame for each, so the press
	/// and the release reach the GUI in separate frames.
	/// </summary>
	static void Click(float x, float y, int button = 0)
	{
		Engine.SetPointer(x, y);
		Engine.SetKey("mouse " + button, true);
		Scene.Step(1);
		Engine.SetKey("mouse " + button, false);
		Scene.Step(1);
	}

	// A button, an int slider, a float slider and a thumbstick on screen, with counters of the
	// button's clicks and the int slider's updates.
	class GuiScene
	{
		public ImpulseButton button;
		public IntSlider slider;
		public FloatSlider floatSlider;
		public Thumbstick stick;
		public Iterator clicks;
		public Iterator updates;

		/// <summary>
		/// The scene is loaded in the constructor, so each new GuiScene replaces the current scene
		/// and its fields are filled by the builder.
		/// </summary>
		public GuiScene()
		{
			Scene.Load(() =>
			{
				Scenes.Octopus();
				button = Scene.Add<ImpulseButton>("button");
				clicks = Counter.Make(button, button.onButton);
				slider = Scene.Add<IntSlider>("slider");
				// The x and y positions set where each control is drawn on screen, and the tests
				// below aim their clicks at those places.
				slider.xPosition = 1;
				slider.maxValue = 10;
				updates = Counter.Make(slider, slider.onSliderUpdate);
				floatSlider = Scene.Add<FloatSlider>("float slider");
				floatSlider.xPosition = 1;
				floatSlider.yPosition = 1;
				stick = Scene.Add<Thumbstick>("stick");
				stick.xPosition = 2;
			});
		}
	}

	[Fact]
	public void GuiControlsTakeClicksDragsAndCalls()
	{
		GuiScene gui = new GuiScene();
		// A click on the button and a direct Trigger both count, giving 2.
		Click(50, 30);
		gui.button.Trigger();
		Assert.Equal(2, gui.clicks.nextValue);

		// A click at x 295 sets the slider to 5 of its range up to 10 and pushes one update, and
		// SetSliderValue pushes another.
		Click(295, 50);
		Assert.Equal(5, gui.slider.sliderValue.PullInt());
		Assert.Equal(1, gui.updates.nextValue);
		gui.slider.SetSliderValue(8);
		Assert.Equal(8, gui.slider.sliderValue.PullInt());
		Assert.Equal(2, gui.updates.nextValue);

		// Pressing at 220 and moving to 257.5 before the frame runs leaves the float slider at
		// 0.25.
		Engine.SetPointer(220, 100);
		Engine.SetKey("mouse 0", true);
		Engine.SetPointer(257.5f, 100);
		Scene.Step(1);
		Engine.SetKey("mouse 0", false);
		Assert.Equal(0.25f, gui.floatSlider.sliderValue.PullFloat().Value, 3);

		Engine.SetPointer(468, 72);
		// Pressed at (468,72) the stick reads angle 0 at half magnitude, and dragged to (452,0) it
		// reads 90 degrees at full magnitude, which the on-screen readout also shows.
		Engine.SetKey("mouse 0", true);
		Scene.Step(1);
		Assert.Equal(0f, gui.stick.angle.PullFloat());
		Assert.Equal(0.5f, gui.stick.magnitude.PullFloat());
		Engine.SetPointer(452, 0);
		Scene.Step(1);
		Engine.SetKey("mouse 0", false);
		Scene.Step(1);
		Assert.Equal(90f, gui.stick.angle.PullFloat());
		Assert.Equal(1f, gui.stick.magnitude.PullFloat());
		Assert.Contains("Thumbstick: 90, 1.00", Engine.ScreenText);
		// SetThumbstick sets the angle directly, with no pointer involved.
		gui.stick.SetThumbstick(-45, 0.3f);
		Assert.Equal(-45f, gui.stick.angle.PullFloat());
	}

	[Fact]
	public void ARightClickResetsTheThumbstickAndGuiOffIgnoresEverything()
	{
		GuiScene gui = new GuiScene();
		gui.stick.SetThumbstick(30, 1);
		// A right click away from the stick leaves it alone, while one on the stick resets both
		// angle and magnitude to 0.
		Click(200, 72, 1);
		Assert.Equal(30f, gui.stick.angle.PullFloat());
		Click(460, 80, 1);
		Assert.Equal(0f, gui.stick.angle.PullFloat());
		Assert.Equal(0f, gui.stick.magnitude.PullFloat());

		// With showGUI off, the same clicks on the button, the slider and the stick change
		// nothing, and no text is drawn.
		NiOctopus.GetManager<GUIManager>().showGUI = false;
		Click(50, 30);
		Click(295, 50);
		Click(468, 72);
		Assert.Equal(0, gui.clicks.nextValue);
		Assert.Equal(0, gui.slider.sliderValue.PullInt());
		Assert.Equal(0f, gui.stick.magnitude.PullFloat());
		Assert.Empty(Engine.ScreenText);
	}

	[Fact]
	public void ForcesAndTorquesChangeTheRigidbody()
	{
		ImpulseButton push = null;
		AddForce force = null;
		AddTorque torque = null;
		GetVelocity velocity = null;
		GetAngularVelocity spin = null;
		Scene.Load(() =>
		{
			GameObject body = new GameObject("body");
			body.AddComponent<Rigidbody>();
			// The body is rolled 90 degrees about z, so that world space and self space differ for
			// the second push.
			body.transform.rotation = Quaternion.Euler(0, 0, 90);
			force = body.AddComponent<AddForce>();
			torque = body.AddComponent<AddTorque>();
			velocity = body.AddComponent<GetVelocity>();
			spin = body.AddComponent<GetAngularVelocity>();
			StaticVector3 v = Scene.Add<StaticVector3>("v");
			v.vector3 = new Vector3(10, 0, 0);
			push = Scene.Add<ImpulseButton>("push");
			Program.Connect(v, v.output, force, force.input);
			Program.Connect(v, v.output, torque, torque.output);
			Program.Connect(push, push.onButton, force, force.trigger);
			Program.Connect(push, push.onButton, torque, torque.trigger);
		});
		push.Trigger();
		Assert.Equal(new Vector3(0.2f, 0, 0), velocity.output.PullVector3());
		Assert.Equal(new Vector3(0.2f, 0, 0), spin.output.PullVector3());
		// In self space and as an impulse, the same x vector acts along the body's rolled x axis,
		// which is world y, and adds 10 there at once.
		force.space = Space.Self;
		force.forceMode = ForceMode.Impulse;
		push.Trigger();
		Assert.Equal(new Vector3(0.2f, 10, 0), velocity.output.PullVector3());
	}

	[Fact]
	public void LightAndMaterialColourFollowTheirInputs()
	{
		ImpulseButton set = null;
		GameObject lamp = null;
		GameObject tinted = null;
		Scene.Load(() =>
		{
			set = Scene.Add<ImpulseButton>("set");
			StaticFloat f = Scene.Float(0.25f);
			lamp = new GameObject("lamp");
			lamp.AddComponent<Light>();
			SetLightIntensity intensity = lamp.AddComponent<SetLightIntensity>();
			tinted = new GameObject("tinted");
			tinted.AddComponent<Renderer>();
			SetMaterialColorFromGradient colour = tinted.AddComponent<SetMaterialColorFromGradient>();
			colour.gradient = new Gradient();
			// The gradient runs from black to red, so the input of 0.25 tints the material a
			// quarter of the way to red.
			colour.gradient.SetKeys(new[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.red, 1) }, new[] { new GradientAlphaKey(1, 0) });
			Program.Connect(f, f.output, intensity, intensity.input);
			Program.Connect(f, f.output, colour, colour.input);
			Program.Connect(set, set.onButton, intensity, intensity.trigger);
			Program.Connect(set, set.onButton, colour, colour.trigger);
		});
		set.Trigger();
		Assert.Equal(0.25f, lamp.GetComponent<Light>().intensity);
		Material material = tinted.GetComponent<Renderer>().material;
		Assert.Equal(new Color(0.25f, 0, 0, 1), material.color);
		// After its object is destroyed and a frame passes, the material compares equal to null
		// through Unity's overloaded ==, a comparison that Assert.Null, checking the reference,
		// would not make.
		Object.Destroy(tinted);
		Scene.Step(1);
		Assert.True(material == null);
	}

	[Fact]
	public void TheStepGeneratorTriggersOnTheAudioClock()
	{
		DSPTime dsp = null;
		StepGenerator generator = null;
		Iterator every = null;
		Iterator second = null;
		Scene.Load(() =>
		{
			dsp = Scene.Add<DSPTime>("dsp");
			generator = Scene.Add<StepGenerator>("generator");
			generator.waitUntilStart = 0.5f;
			generator.stepTriggers = new[] { new StepGenerator.StepTrigger(), new StepGenerator.StepTrigger { interval = 2 } };
			every = Counter.Make(generator, generator.stepTriggers[0].onStep);
			second = Counter.Make(generator, generator.stepTriggers[1].onStep);
		});
		Scene.Step(12);
		// DSPTime outputs AudioSettings.dspTime as it is, and 12 frames in, before the generator's
		// 0.5 wait has run out, its schedule output is still null.
		Assert.Equal(AudioSettings.dspTime, dsp.dspTime.PullDouble());
		Assert.Null(generator.dspTimeOutput.PullDouble());
		Scene.Step(78);
		// A step every 60 / 4 / 120 = 0.125 s for the second after the start.
		Assert.InRange(every.nextValue, 7, 8);
		// The interval-2 trigger fires on every second step, starting with the first, so it counts
		// half the steps rounded up: 7 steps give 4, and 8 steps also give 4.
		Assert.Equal((every.nextValue + 1) / 2, second.nextValue);
		// The schedule is the last step's time, at most a step and a frame behind, plus 0.3 s.
		Assert.InRange(generator.dspTimeOutput.PullDouble().Value - Time.time, 0.3 - 0.125 - 0.02, 0.3);
	}

	[Fact]
	public void StepsChaseAnAudioClockTheyCannotKeepUpWith()
	{
		StepGenerator generator = null;
		Iterator steps = null;
		Scene.Load(() =>
		{
			generator = Scene.Add<StepGenerator>("generator");
			generator.waitUntilStart = 0;
			// 100 steps a beat asks for more steps than the fixed updates can fire.
			generator.stepsPerBeat = 100;
			generator.stepTriggers = new[] { new StepGenerator.StepTrigger() };
			steps = Counter.Make(generator, generator.stepTriggers[0].onStep);
		});
		Scene.Step(180);
		// One step a fixed update at most: the steps fall behind, and the clock is chased to
		// stay within 0.4 s (plus a step and the frame's time past the last fixed update).
		Assert.InRange(steps.nextValue, 148, 151);
		// The schedule output is 0.3 s past the last step, so taking away 0.3 gives how far that
		// step lags behind Time.time.
		double behind = Time.time - (generator.dspTimeOutput.PullDouble().Value - 0.3);
		Assert.InRange(behind, 0.3, 0.4 + 0.015 + 0.02);
	}

	[Fact]
	public void TheStepSequencerPlaysItsThreeTrackTypesAndWrapsRows()
	{
		ImpulseButton step = null;
		StepSequencer sequencer = null;
		Iterator hits = null;
		Scene.Load(() =>
		{
			step = Scene.Add<ImpulseButton>("step");
			StaticInt pattern = Scene.Add<StaticInt>("pattern");
			pattern.intValue = 1;
			Iterator row = Scene.Add<Iterator>("row");
			sequencer = Scene.Add<StepSequencer>("sequencer");
			// The pattern input is fixed at 1, which selects the second pattern, the one holding
			// the three rows; the first pattern is empty.
			sequencer.patternSelectors = new[] { new StepSequencer.PatternSelector() };
			sequencer.rowSelectors = new[] { new StepSequencer.RowSelector() };
			StepSequencer.Track.Pattern.Row[] rows = new[]
			{
				new StepSequencer.Track.Pattern.Row { impulseVal = true, floatVal = 1, stringVal = "a" },
				new StepSequencer.Track.Pattern.Row { floatVal = 2, stringVal = "b" },
				new StepSequencer.Track.Pattern.Row { floatVal = 3, stringVal = "c" }
			};
			StepSequencer.Track.Pattern[] patterns = new[] { new StepSequencer.Track.Pattern(), new StepSequencer.Track.Pattern { rows = rows } };
			sequencer.tracks = new[]
			{
				new StepSequencer.Track { type = StepSequencer.Track.Type.Impulse, impulsePusher = new[] { new ImpulsePusher() }, patterns = patterns },
				new StepSequencer.Track { type = StepSequencer.Track.Type.Float, floatSource = new[] { new FloatSource() }, patterns = patterns },
				new StepSequencer.Track { type = StepSequencer.Track.Type.String, stringSource = new[] { new StringSource() }, patterns = patterns }
			};
			Program.Connect(step, step.onButton, sequencer, sequencer.trigger);
			Program.Connect(pattern, pattern.output, sequencer, sequencer.patternSelectors[0].intPuller);
			Program.Connect(row, row.output, sequencer, sequencer.rowSelectors[0].intPuller);
			hits = Counter.Make(sequencer, sequencer.tracks[0].impulsePusher[0]);
		});
		// Each step appends the float and string tracks' values and the hit count: hits go 1, 1,
		// 1, 2 because only row a sets impulseVal, and the fourth step wraps back to row a.
		string played = "";
		for (int i = 0; i < 4; i++)
		{
			step.Trigger();
			played += sequencer.tracks[1].floatSource[0].PullFloat() + sequencer.tracks[2].stringSource[0].PullString() + hits.nextValue + " ";
		}
		Assert.Equal("1a1 2b1 3c1 1a2 ", played);
	}

	[Fact]
	public void FloatArrayModulesSelectCloneIndexAndFindTheNearest()
	{
		FloatArrayInputSelector selector = null;
		FloatArrayOffsetCloner cloner = null;
		IndexOnFloatArray index = null;
		NearestFloatOnArray nearest = null;
		StaticFloat at = null;
		Scene.Load(() =>
		{
			StaticFloatArray first = Scene.Add<StaticFloatArray>("first");
			first.floatArray = new[] { 1f, 2f };
			StaticFloatArray second = Scene.Add<StaticFloatArray>("second");
			second.floatArray = new[] { 0f, 10f, 20f, 30f };
			StaticInt one = Scene.Add<StaticInt>("one");
			one.intValue = 1;
			at = Scene.Float(2.25f);
			selector = Scene.Add<FloatArrayInputSelector>("selector");
			selector.selectableInputs = new[] { new FloatArrayInputSelector.SelectableInput(), new FloatArrayInputSelector.SelectableInput() };
			Program.Connect(first, first.output, selector, selector.selectableInputs[0].input);
			Program.Connect(second, second.output, selector, selector.selectableInputs[1].input);
			Program.Connect(one, one.output, selector, selector.selector);
			cloner = Scene.Add<FloatArrayOffsetCloner>("cloner");
			cloner.clones = new[] { 0f, 10f };
			Program.Connect(first, first.output, cloner, cloner.input);
			index = Scene.Add<IndexOnFloatArray>("index");
			Program.Connect(at, at.output, index, index.input);
			Program.Connect(selector, selector.output, index, index.floatArrayPuller);
			nearest = Scene.Add<NearestFloatOnArray>("nearest");
			Program.Connect(at, at.output, nearest, nearest.input);
			Program.Connect(second, second.output, nearest, nearest.floatArrayPuller);
		});
		// The selector's input of 1 picks the second array.
		Assert.Equal(new[] { 0f, 10f, 20f, 30f }, selector.output.PullFloatArray());
		// The cloner repeats the input once for each clone offset: {1,2} plus 0, then {1,2} plus
		// 10.
		Assert.Equal(new[] { 1f, 2f, 11f, 12f }, cloner.output.PullFloatArray());
		// The index reads the selected array at the fractional index 2.25, between 20 and 30,
		// giving 20 + 0.25 × 10 = 22.5; at 5, past the last index, it gives the last value, 30.
		Assert.Equal(22.5f, index.output.PullFloat());
		// The nearest value is 0 for 2.25 and also for 5, which lies exactly halfway to 10, while
		// 6 picks 10, so a tie goes to the lower entry.
		Assert.Equal(0f, nearest.output.PullFloat());
		at.floatValue = 5;
		Assert.Equal(30f, index.output.PullFloat());
		Assert.Equal(0f, nearest.output.PullFloat());
		at.floatValue = 6;
		Assert.Equal(10f, nearest.output.PullFloat());
	}

	[Fact]
	public void ShapersEaseTowardTheirInputs()
	{
		StaticFloat input = null;
		FloatEnvelopeAD envelope = null;
		FloatSmoothDamp smooth = null;
		FloatToVector3 vector = null;
		Scene.Load(() =>
		{
			input = Scene.Float(0);
			envelope = Scene.Add<FloatEnvelopeAD>("envelope");
			envelope.attack = 2;
			envelope.decay = 1;
			smooth = Scene.Add<FloatSmoothDamp>("smooth");
			smooth.maxSpeed = 1;
			smooth.smoothTime = 0.1f;
			vector = Scene.Add<FloatToVector3>("vector");
			Program.Connect(input, input.output, envelope, envelope.input);
			Program.Connect(input, input.output, smooth, smooth.input);
			Program.Connect(input, input.output, vector, vector.yInput);
		});
		Assert.Equal(0f, envelope.output.PullFloat());
		Assert.Equal(0f, smooth.output.PullFloat());
		input.floatValue = 1;
		Scene.Step(15);
		// 15 frames after the input jumps to 1 the envelope has risen to 0.5, and later, 30 frames
		// after the input drops back to 0, it has fallen from 1 to 0.5.
		Assert.Equal(0.5f, envelope.output.PullFloat().Value, 3);
		// Pulled each frame, the smoothing moves at its maximum speed of 1 a second.
		System.Func<int, float> ease = frames =>
		{
			// Takes frames - 1 steps with a pull after each, then one last step whose pull is
			// returned, so the smoother is pulled on every one of the frames.
			for (int i = 1; i < frames; i++) { Scene.Step(1); smooth.output.PullFloat(); }
			Scene.Step(1);
			return smooth.output.PullFloat().Value;
		};
		// 30 frames at 1 a second cover about half the way to 1, and 60 frames more reach it.
		Assert.InRange(ease(30), 0.45f, 0.55f);
		Assert.Equal(1f, ease(60), 3);
		Assert.Equal(1f, envelope.output.PullFloat());
		input.floatValue = 0;
		Scene.Step(30);
		Assert.Equal(0.5f, envelope.output.PullFloat().Value, 3);
		// FloatToVector3 carries the input only into y, leaving x and z at 0.
		Assert.Equal(new Vector3(0, 0, 0), vector.vector.PullVector3());
		input.floatValue = 4;
		Assert.Equal(new Vector3(0, 4, 0), vector.vector.PullVector3());
	}

	[Fact]
	public void FlowModulesCountRelaySampleSelectAndLog()
	{
		Iterator iterator = null;
		ImpulseButton arm = null;
		ImpulseButton fire = null;
		Iterator relayed = null;
		Iterator rearmed = null;
		SampleFloatOnImpulse sampleFloat = null;
		SampleIntOnImpulse sampleInt = null;
		StringList list = null;
		StringLogger logger = null;
		StaticFloat value = null;
		Scene.Load(() =>
		{
			iterator = Scene.Add<Iterator>("iterator");
			iterator.size = 3;
			arm = Scene.Add<ImpulseButton>("arm");
			fire = Scene.Add<ImpulseButton>("fire");
			RelayNextImpulse next = Scene.Add<RelayNextImpulse>("next");
			// Both relays are armed through relayNextSink and fed through sink.
			Program.Connect(arm, arm.onButton, next, next.relayNextSink);
			Program.Connect(fire, fire.onButton, next, next.sink);
			relayed = Counter.Make(next, next.pusher);
			// This one re-arms itself with each impulse it relays.
			RelayNextImpulse again = Scene.Add<RelayNextImpulse>("again");
			Program.Connect(arm, arm.onButton, again, again.relayNextSink);
			Program.Connect(fire, fire.onButton, again, again.sink);
			Program.Connect(again, again.pusher, again, again.relayNextSink);
			rearmed = Counter.Make(again, again.pusher);
			value = Scene.Float(2.5f);
			sampleFloat = Scene.Add<SampleFloatOnImpulse>("sample float");
			sampleFloat.defaultValue = -1;
			sampleInt = Scene.Add<SampleIntOnImpulse>("sample int");
			Program.Connect(value, value.output, sampleFloat, sampleFloat.input);
			Program.Connect(value, value.output, sampleInt, sampleInt.input);
			Program.Connect(fire, fire.onButton, sampleFloat, sampleFloat.sample);
			Program.Connect(fire, fire.onButton, sampleInt, sampleInt.sample);
			list = Scene.Add<StringList>("list");
			list.strings = new[] { "zero", "one" };
			Program.Connect(iterator, iterator.output, list, list.stringSelector);
			logger = Scene.Add<StringLogger>("logger");
			Program.Connect(list, list.output, logger, logger.input);
			Program.Connect(fire, fire.onButton, logger, logger.trigger);
		});
		Assert.Equal(-1f, sampleFloat.output.PullFloat());
		// The first fire comes before any arm and relays nothing; the two arms then let next relay
		// only once, while again, re-armed by its own relay, passes both later fires.
		fire.Trigger();
		arm.Trigger();
		arm.Trigger();
		fire.Trigger();
		fire.Trigger();
		Assert.Equal(1, relayed.nextValue);
		Assert.Equal(2, rearmed.nextValue);
		// The samplers hold what they took at the last fire: an input of 7 leaves 2.5 until the
		// next fire, and the int sampler holds 2 from the sampled 2.5.
		value.floatValue = 7;
		Assert.Equal(2.5f, sampleFloat.output.PullFloat());
		Assert.Equal(2, sampleInt.output.PullInt());
		fire.Trigger();
		Assert.Equal(7f, sampleFloat.output.PullFloat());
		// The iterator gives 0, 1, 2, 0: the list clamps 2 to its last string.
		Assert.Equal(new[] { "zero", "one", "one", "zero" }, Engine.Log.Skip(Engine.Log.Count - 4));
	}

	[Fact]
	public void StateMachineInAndOutShowAndHideTheirGroup()
	{
		GameObject group = null;
		ImpulseButton enter = null;
		ImpulseButton leave = null;
		Iterator entered = null;
		Iterator left = null;
		Scene.Load(() =>
		{
			group = new GameObject("group");
			StateMachineIn stateIn = Scene.Add<StateMachineIn>("in");
			StateMachineOut stateOut = Scene.Add<StateMachineOut>("out");
			stateIn.transform.parent = stateOut.transform.parent = group.transform;
			enter = Scene.Add<ImpulseButton>("enter");
			leave = Scene.Add<ImpulseButton>("leave");
			Program.Connect(enter, enter.onButton, stateIn, stateIn.sink);
			Program.Connect(leave, leave.onButton, stateOut, stateOut.sink);
			entered = Counter.Make(stateIn, stateIn.pusher);
			left = Counter.Make(stateOut, stateOut.pusher);
		});
		// The group is inactive after the load; entering activates it and leaving deactivates it
		// again, and while it is inactive GameObject.Find no longer finds its child, as Unity's
		// Find skips inactive objects.
		Assert.False(group.activeSelf);
		enter.Trigger();
		Assert.True(group.activeSelf);
		Assert.NotNull(GameObject.Find("in"));
		leave.Trigger();
		Assert.False(group.activeSelf);
		Assert.Null(GameObject.Find("in"));
		Assert.Equal(1, entered.nextValue);
		Assert.Equal(1, left.nextValue);
	}

	[Fact]
	public void PathFinderRoutesOverConnectedConnectors()
	{
		Scene.Load(() =>
		{
			PathConnector a = At<PathConnector>("a", Vector3.zero);
			PathConnector b = At<PathConnector>("b", new Vector3(10, 0, 0));
			PathConnector c = At<PathConnector>("c", new Vector3(10, 10, 0));
			Program.Connect(a, a.connector, b, b.connector);
			Program.Connect(b, b.connector, c, c.connector);
		});
		// connectorList is static and holds the three connectors just made.
		Assert.Equal(3, PathConnector.connectorList.Count);
		PathFinder.Node[] path = PathFinder.PlotPath(new Vector3(2, -1, 0), new Vector3(11, 8, 0));
		// The path joins the network at (2,0,0), the nearest point on the a–b segment, runs
		// through b to (10,8,0) on the b–c segment, and then steps off to the end point: 1 + 8 + 8
		// + 1 = 18.
		Assert.Equal(new[] { new Vector3(2, -1, 0), new Vector3(2, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 8, 0), new Vector3(11, 8, 0) }, path.Select(n => n.position));
		AnimationCurve x;
		AnimationCurve y;
		AnimationCurve z;
		Assert.Equal(18f, PathFinder.PathToAnimationCurves(path, out x, out y, out z), 4);
		// The curves are keyed by distance along the path: at 5, 4 units into the second leg, x is
		// 2 + 4 = 6; at 13, 4 units into the third leg, y is 4.
		Assert.Equal(6f, x.Evaluate(5), 4);
		Assert.Equal(4f, y.Evaluate(13), 4);
	}

	[Fact]
	public void PathFinderRules()
	{
		PathConnector[] nodes = null;
		Scene.Load(() =>
		{
			nodes = new[] { At<PathConnector>("a", Vector3.zero), At<PathConnector>("b", new Vector3(10, 0, 0)), At<PathConnector>("c", new Vector3(0, 10, 0)), At<PathConnector>("d", new Vector3(10, 10, 0)) };
		});
		// With no connections yet there is no route, and PlotPath returns null.
		Assert.Null(PathFinder.PlotPath(Vector3.zero, Vector3.one));
		Program.Connect(nodes[0], nodes[0].connector, nodes[1], nodes[1].connector);
		Program.Connect(nodes[2], nodes[2].connector, nodes[3], nodes[3].connector);

		// Both points beside one segment: straight along it.
		PathFinder.Node[] path = PathFinder.PlotPath(new Vector3(2, 1, 0), new Vector3(8, 1, 0));
		Assert.Equal(new[] { new Vector3(2, 1, 0), new Vector3(2, 0, 0), new Vector3(8, 0, 0), new Vector3(8, 1, 0) }, path.Select(n => n.position));
		// The two true flags drop the start and end points, leaving only the 6-long leg on the
		// segment.
		path = PathFinder.PlotPath(new Vector3(2, 1, 0), new Vector3(8, 1, 0), true, true);
		Assert.Equal(new[] { new Vector3(2, 0, 0), new Vector3(8, 0, 0) }, path.Select(n => n.position));
		AnimationCurve x;
		AnimationCurve y;
		AnimationCurve z;
		Assert.Equal(6f, PathFinder.PathToAnimationCurves(path, out x, out y, out z));

		// The two segments are not joined.
		Assert.Null(PathFinder.PlotPath(new Vector3(2, 1, 0), new Vector3(2, 9, 0)));
		// Joining b to d links the two segments, so the route now goes round through b and d.
		Program.Connect(nodes[1], nodes[1].connector, nodes[3], nodes[3].connector);
		path = PathFinder.PlotPath(new Vector3(2, 1, 0), new Vector3(2, 9, 0));
		Assert.Equal(1 + 8 + 10 + 8 + 1, path[path.Length - 1].totalDistance, 3);

		// Destroying a connector drops it from connectorList, taking the count from four to 3.
		Object.DestroyImmediate(nodes[0].gameObject);
		Assert.Equal(3, PathConnector.connectorList.Count);
	}
}
