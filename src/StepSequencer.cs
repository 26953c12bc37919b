/*
 * Plays stored patterns of impulse, float or string values one row at a time. An impulse on the
 * trigger port first pulls every pattern selector and row selector and stores the ints. Then each
 * impulse track fires its output if the selected row is set. Float and string tracks are pulled
 * instead and answer from the selections stored at the last trigger, which start at 0. Each track
 * picks one pattern selector and one row selector by index into the sequencer's arrays.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class StepSequencer : NiModularBase {
    public static StepSequencer editSequencer;

    public string title = "Untitled";
    public ImpulseSink trigger = new ImpulseSink();
    [HideInInspector]
    public PatternSelector[] patternSelectors = new PatternSelector[0];
    [HideInInspector]
    public RowSelector[] rowSelectors = new RowSelector[0];
    [HideInInspector]
    public Track[] tracks = new Track[0];
    
    [Serializable]
    public class PatternSelector {
        public IntPuller intPuller = new IntPuller();
        [NonSerialized]
        public int selectedPattern;
    }

    [Serializable]
    public class RowSelector {
        public IntPuller intPuller = new IntPuller();
        [NonSerialized]
        public int selectedRow;
    }

    [Serializable]
    public class Track {
        [NonSerialized]
        public StepSequencer stepSequencer;
        public string title = "Untitled";
        /// <summary>
        /// Each must be a valid index into the sequencer's patternSelectors and rowSelectors
        /// arrays, because the row getters index those arrays directly.
        /// </summary>
        public int patternSelector;
        public int rowSelector;
        public Type type;
        public enum Type {
            Impulse,
            Float,
            String
        }
        /// <summary>
        /// Only element 0 of the array that matches type serves as the track's port; the other two
        /// arrays are ignored.
        /// </summary>
        public ImpulsePusher[] impulsePusher = new ImpulsePusher[1];
        public FloatSource[] floatSource = new FloatSource[0];
        public StringSource[] stringSource = new StringSource[0];
        public Pattern[] patterns = new Pattern[0];
        public int selectedPattern;

        [Serializable]
        public class Pattern {
            public Pattern.Row[] rows = new Row[0];

            [Serializable]
            public class Row {
                public bool impulseVal = false;
                public float floatVal = 0;
                public string stringVal = string.Empty;
            }
        }

        /// <summary>
        /// Names only the port that matches type, the same one ListPorts exposes.
        /// </summary>
        public void SetPortName() {
            switch(type) {
                case Type.Impulse:
                    impulsePusher[0].portName = title;
                    break;
                case Type.Float:
                    floatSource[0].portName = title;
                    break;
                case Type.String:
                    stringSource[0].portName = title;
                    break;
            }
        }

        /// <summary>
        /// Impulse tracks need no delegate because they push from SendImpulse; float and string
        /// ports answer pulls through these getters.
        /// </summary>
        public void SetDelegates() {
            switch(type) {
                case Type.Float:
                    floatSource[0].onGetValue = new FloatSource.OnGetValue(OnGetFloat);
                    break;
                case Type.String:
                    stringSource[0].onGetValue = new StringSource.OnGetValue(OnGetString);
                    break;
            }
        }

        public float? OnGetFloat() {
            Pattern.Row row = GetRowFromIndex(stepSequencer.patternSelectors[patternSelector].selectedPattern, stepSequencer.rowSelectors[rowSelector].selectedRow);
            // Returns null when there is no row to read, for example when there are no patterns or
            // a selection is negative.
            return row != null ? row.floatVal : default(float?);
        }

        public string OnGetString() {
            Pattern.Row row = GetRowFromIndex(stepSequencer.patternSelectors[patternSelector].selectedPattern, stepSequencer.rowSelectors[rowSelector].selectedRow);
            return row != null ? row.stringVal : null;
        }

        public void SendImpulse() {
            if(type == Type.Impulse) {
                Pattern.Row row = GetRowFromIndex(stepSequencer.patternSelectors[patternSelector].selectedPattern, stepSequencer.rowSelectors[rowSelector].selectedRow);
                if(row != null && row.impulseVal == true) {
                    impulsePusher[0].SendImpulse();
                }
            }
        }

        /// <summary>
        /// Pattern indexes past the end clamp to the last pattern, and row indexes wrap. With 3
        /// patterns of 4 rows, pattern 5 and row 6 read pattern 2, row 2. A negative index or an
        /// empty array gives null.
        /// </summary>
        Pattern.Row GetRowFromIndex(int patternIndex, int rowIndex) {
            if(patterns.Length >= 1 && patternIndex >= 0) {
                Pattern pattern = patterns[Mathf.Min(patternIndex, patterns.Length - 1)];
                if(pattern.rows.Length >= 1 && rowIndex >= 0) {
                    return pattern.rows[rowIndex % pattern.rows.Length];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The order is trigger, pattern selectors, row selectors, then one port per track; connections
    /// are tied to ports by identifier, not by this order.
    /// </summary>
    public override Port[] ListPorts() {
        List<Port> addressablePorts = new List<Port>();
        addressablePorts.Add(trigger);
        for(int i=0; i<patternSelectors.Length; i++) {
            addressablePorts.Add(patternSelectors[i].intPuller);
        }
        for(int i=0; i<rowSelectors.Length; i++) {
            addressablePorts.Add(rowSelectors[i].intPuller);
        }
        for(int i=0; i<tracks.Length; i++) {
            switch(tracks[i].type) {
                case Track.Type.Impulse:
                    addressablePorts.Add(tracks[i].impulsePusher[0]);
                    break;
                case Track.Type.Float:
                    addressablePorts.Add(tracks[i].floatSource[0]);
                    break;
                case Track.Type.String:
                    addressablePorts.Add(tracks[i].stringSource[0]);
                    break;
            }
        }
        return addressablePorts.ToArray();
    }

    public override void SetPortNames() {
        trigger.portName = "Trigger";
        for(int i=0; i<patternSelectors.Length; i++) {
            patternSelectors[i].intPuller.portName = "Pattern Selector " + i;
        }
        for(int i=0; i<rowSelectors.Length; i++) {
            rowSelectors[i].intPuller.portName = "Row Selector " + i;
        }
        for(int i=0; i<tracks.Length; i++) {
            tracks[i].SetPortName();
        }
    }

    /// <summary>
    /// Tracks are serialized without their owner, so each one gets this sequencer before its
    /// delegates are attached.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        trigger.onImpulse = OnImpulse;
        for(int i=0; i<tracks.Length; i++) {
            tracks[i].stepSequencer = this;
            tracks[i].SetDelegates();
        }
    }

    /// <summary>
    /// Selections are read before any track fires, so every track in one step sees the same pattern
    /// and row.
    /// </summary>
    void OnImpulse() {
        for(int i=0; i<patternSelectors.Length; i++) {
            patternSelectors[i].selectedPattern = patternSelectors[i].intPuller.GetValue();
        }
        for(int i=0; i<rowSelectors.Length; i++) {
            rowSelectors[i].selectedRow = rowSelectors[i].intPuller.GetValue();
        }
        for(int i=0; i<tracks.Length; i++) {
            tracks[i].SendImpulse();
        }
    }
}
