/*
 * Base for node-like components whose typed ports are wired to ports on other components. Each
 * port keeps serialized connections that name a target component and a target port identifier.
 * Awake turns these into live links by finding the connection on the target that points back, so a
 * link works only when both ends hold matching entries. Subclasses supply their ports through
 * ListPorts, and OnValidate keeps port identifiers nonzero and distinct within a component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NiModularBase : MonoBehaviour {
    /// <summary>
    /// The typed Pull methods return null here, meaning the port has no value of that type unless a
    /// subclass overrides the method.
    /// </summary>
    [Serializable]
    public class Port {
        public bool portEditorExpanded;
        public bool baseEditorExpanded;
        /// <summary>
        /// Connections on other components find this port by this number, so changing it breaks the
        /// match with the targetIdentifier they have stored.
        /// </summary>
        public int identifier;
        /// <summary>
        /// One end of a link: the serialized fields name the other component and port, while
        /// thisPort and targetConnection are rebuilt in Awake and are not saved.
        /// </summary>
        [Serializable]
        public class Connection {
            [NonSerialized]
            public Port thisPort;
            public NiModularBase targetComponent;
            public int targetIdentifier;
            [NonSerialized]
            public Port.Connection targetConnection;
        }
        public List<Connection> connections = new List<Connection>();
        [NonSerialized]
        public NiModularBase thisComponent;
        [NonSerialized]
        public string portType = "Name missing";
        [NonSerialized]
        public string portName = "Unnamed";
        [NonSerialized]
        public Color portColor = Color.white;
        [NonSerialized]
        public Color connectionColor = Color.white;
        public enum DrawArrow {none, toward, away};
        [NonSerialized]
        public DrawArrow drawArrow;
        public virtual void PushImpulse() {

        }
        public virtual int? PullInt() {
            return null;
        }
        public virtual float? PullFloat() {
            return null;
        }
        public virtual double? PullDouble() {
            return null;
        }
        public virtual Vector3? PullVector3() {
            return null;
        }
        public virtual string PullString() {
            return null;
        }
        public virtual float[] PullFloatArray() {
            return null;
        }
    }

    /// <summary>
    /// Next number AssignIdentifiers hands out; starting at 1 keeps 0 free to mean unassigned.
    /// </summary>
    [HideInInspector]
    public int nextIdentifier = 1;

    /// <summary>
    /// Binds each port to this component and resolves its connections. Subclasses that override
    /// Awake call this first and then attach their delegates.
    /// </summary>
    protected virtual void Awake() {
        Port[] ports = ListPorts();
        for(int i = 0; i < ports.Length; i++) {
            ports[i].thisComponent = this;
            for(int j = 0; j < ports[i].connections.Count; j++) {
                ports[i].connections[j].thisPort = ports[i];
                // Stays null when the target component is missing or holds no connection pointing
                // back to this port.
                ports[i].connections[j].targetConnection = FindOtherConnection(ports[i], ports[i].connections[j]);
            }
        }
    }

    /// <summary>
    /// Returns the target component's port whose identifier equals the connection's
    /// targetIdentifier, or null when none matches or the target component is missing.
    /// </summary>
    public Port FindOtherPort(Port thisPort, Port.Connection thisConnection) {
        if(thisConnection.targetComponent != null) {
            Port[] targetPorts = thisConnection.targetComponent.ListPorts();
            for(int i = 0; i < targetPorts.Length; i++) {
                if(thisConnection.targetIdentifier == targetPorts[i].identifier) {
                    return targetPorts[i];
                }
            }
        }
        return null;
    }

    public Port.Connection FindOtherConnection(Port thisPort, Port.Connection thisConnection) {
        if(thisConnection.targetComponent != null) {
            Port[] targetPorts = thisConnection.targetComponent.ListPorts();
            for(int i = 0; i < targetPorts.Length; i++) {
                if(thisConnection.targetIdentifier == targetPorts[i].identifier) {
                    for(int j = 0; j < targetPorts[i].connections.Count; j++) {
                        Port.Connection candidateConnection = targetPorts[i].connections[j];
                        // A reciprocal entry must name this component and this port's identifier;
                        // the first such entry wins.
                        if(candidateConnection.targetComponent == this && candidateConnection.targetIdentifier == thisPort.identifier) {
                            return candidateConnection;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Subclasses return their ports here; with the empty default, Awake, gizmo drawing and
    /// identifier assignment find nothing to do.
    /// </summary>
    public virtual Port[] ListPorts() {
        return new Port[]{};
    }

    public virtual void SetPortNames() {
    }

    //Draw port connections in editor
    public virtual void OnDrawGizmos() {
        // Each end draws only from its own position to the midpoint, so a link stored on both
        // components appears as one full line.
        if(NiOctopus.GetManager<NiModularManager>().showConnections == true) {
            Port[] ports = ListPorts();
            for(int i = 0; i < ports.Length; i++) {
                Port port = ports[i];
                if(ports[i] != null) {
                    for(int j = 0; j < port.connections.Count; j++) {
                        Port.Connection connection = port.connections[j];
                        // Skips coincident positions, where the direction passed to LookRotation
                        // below would be a zero vector.
                        if(connection.targetComponent != null && transform.position != connection.targetComponent.transform.position) {
                            Gizmos.matrix = Matrix4x4.identity;
                            Gizmos.color = port.connectionColor;
                            Vector3 startPosition = transform.position;
                            Vector3 endPosition = Vector3.Lerp(startPosition, connection.targetComponent.transform.position, 0.5f);
                            Gizmos.DrawLine(startPosition, endPosition);
                            if(port.drawArrow == Port.DrawArrow.away) {
                                // The arrow sits at the quarter point of the full link, in the
                                // middle of this half-line. For away it points back at this
                                // component, and for toward it points at the target.
                                Gizmos.matrix = Matrix4x4.TRS(Vector3.Lerp(startPosition, endPosition, 0.5f), Quaternion.LookRotation(startPosition - endPosition), Vector3.one);
                            }
                            if(port.drawArrow == Port.DrawArrow.toward) {
                                Gizmos.matrix = Matrix4x4.TRS(Vector3.Lerp(startPosition, endPosition, 0.5f), Quaternion.LookRotation(endPosition - startPosition), Vector3.one);
                            }
                            if(port.drawArrow != Port.DrawArrow.none) {
                                Gizmos.DrawFrustum(Vector3.zero, 25, 1.0f, 0.0f, 1.0f);
                            }
                        }
                    }
                }
            }
        }
    }

    protected virtual void OnValidate() {
        AssignIdentifiers();
    }

    /// <summary>
    /// Walks the ports in order and gives a fresh number to any port whose identifier is 0 or
    /// repeats an earlier port's identifier. With identifiers 0, 1, 1 and nextIdentifier 1, the
    /// result is 1, 2, 3, and nextIdentifier ends at 4.
    /// </summary>
    public void AssignIdentifiers() {
        // This works for components with hard-coded ports.
        Port[] ports = ListPorts();
        for(int i = 0; i < ports.Length; i++) {
            // Null ports are reported and skipped, and they are left out of the earlier-identifier
            // list.
            if(ports[i] == null) {
                Debug.LogWarning("A port was null during the AssignIdentifiers phase.");
            } else {
                List<int> otherIdentifiers = new List<int>();
                for(int j = 0; j < i; j++) {
                    if(ports[j] != null) {
                        otherIdentifiers.Add(ports[j].identifier);
                    }
                }
                bool sameIdentifier = false;
                if(ports[i].identifier == 0) {
                    sameIdentifier = true;
                }
                for(int j = 0; j < otherIdentifiers.Count; j++) {
                    if(ports[i].identifier == otherIdentifiers[j]) {
                        sameIdentifier = true;
                    }
                }
                if(sameIdentifier == true) {
                    ports[i].identifier = nextIdentifier;
                    nextIdentifier++;
                }
            }
        }
    }
}
