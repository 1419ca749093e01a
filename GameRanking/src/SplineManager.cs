/*
 * Loads the current scene's spline definitions from an XML text asset into a dictionary keyed by
 * spline name, then builds interpolators from those definitions on request. LoadSplines must run
 * before CreateSplineInterpolator; until then the dictionary is empty and every request logs and
 * returns null. Each node's start time along the spline is the running sum of the earlier nodes'
 * duration plus stay time. In TANGENT mode each node is turned to face the next one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One spline's settings and its nodes, in the order they appear in the XML.
/// </summary>
public class SplineData
{
    public string name;
    public eOrientationMode orientationMode;
    public eWrapMode wrapMode;
    public bool autoClose;
    public bool crossSceneLayer;
    public List<SplineNode> nodes = new List<SplineNode>();
}

public class SplineManager : MonoBehaviour
{
    /// <summary>
    /// Found with FindObjectOfType on first access and cached. The lookup is retried on each access
    /// while it is still null, which is the case when no SplineManager is in the scene.
    /// </summary>
    static private SplineManager instance;
    static public SplineManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = UnityEngine.Object.FindObjectOfType(typeof(SplineManager)) as SplineManager;
            }
            return instance;
        }
    }

    /// <summary>
    /// Set at the start of LoadSplines, before parsing, so it stays true even if parsing throws.
    /// </summary>
    public bool loaded = false;

    /// <summary>
    /// Keyed by each spline's name attribute. A repeated name makes splines.Add throw partway
    /// through loading.
    /// </summary>
    public Dictionary<string, SplineData> splines = new Dictionary<string, SplineData>();

    void Start()
    {
    }

    /// <summary>
    /// Builds a fresh interpolator from the named spline's data. Returns null if that name was not
    /// loaded.
    /// </summary>
    public SplineInterpolator CreateSplineInterpolator(string splineName)
    {
        if (!splines.ContainsKey(splineName))
        {
            Debug.Log("CreateSplineInterpolator, could't  find the spline:" + splineName);
            return null;
        }

        SplineData _data = splines[splineName];
        List<SplineNode> _nodes = _data.nodes;
        SplineInterpolator _ret = new SplineInterpolator(_data.wrapMode);
        _ret.crossSceneLayer = _data.crossSceneLayer;
        // Start time of the current node. With nodes of duration 2 and stay 1, then duration 3 and
        // stay 0, then a third node, the start times are 0, 3 and 6.
        float _time = 0;
        for (int i = 0; i < _nodes.Count; ++i)
        {
            // NODE mode keeps each node's stored rotation. A mode that is neither NODE nor TANGENT
            // adds no points at all.
            if (_data.orientationMode == eOrientationMode.NODE)
            {
                _ret.AddPoint(_nodes[i].name, _nodes[i].position, _nodes[i].rotation, _time, _nodes[i].stayTime, _nodes[i].leaveFunction, _nodes[i].appearFunction, _nodes[i].leaveSpeed, new Vector2(0f, 1f));
            }
            else if (_data.orientationMode == eOrientationMode.TANGENT)
            {
                Quaternion _calAngle;
                // The up vector comes from the node's own rotation, so its roll is kept while it
                // is turned toward the next node.
                Vector3 _upDirVector = _nodes[i].rotation * Vector3.up;
                // The last node has no next node. It faces the first node when the spline is
                // closed, and otherwise keeps its stored rotation.
                if (i != _nodes.Count - 1)
                {
                    _calAngle = Quaternion.LookRotation(_nodes[i + 1].position - _nodes[i].position, _upDirVector);
                }
                else if(_data.autoClose)
                {
                    _calAngle = Quaternion.LookRotation(_nodes[0].position - _nodes[i].position, _upDirVector);
                }
                else
                {
                    _calAngle = _nodes[i].rotation;
                }
                _ret.AddPoint(_nodes[i].name, _nodes[i].position, _calAngle, _time, _nodes[i].stayTime, _nodes[i].leaveFunction, _nodes[i].appearFunction, _nodes[i].leaveSpeed, new Vector2(0f, 1f));
            }

            _time += _nodes[i].durationTime + _nodes[i].stayTime;
            // splineTotalTime becomes the last node's start time. With fewer than two nodes it is never
            // set here.
            if (i == _nodes.Count - 2)
            {
                _ret.splineTotalTime = _time;
            }
        }

        if (_data.autoClose)
        {
            // The time now includes the last node's duration and break, which is the segment back
            // to the first node. splineTotalTime is then replaced by a very large value.
            _ret.SetAutoCloseMode(_time);
            _ret.splineTotalTime = 10000000000;
        }

        _ret.name = splineName;

        return _ret;
    }

    public void LoadSplines()
    {
        loaded = true;
        splines.Clear();
        Debug.Log("LoadSplines starting...");
        // For a scene named Track1 this loads the Resources asset Configs/Track1_Splines.
        string _sceneName = Application.loadedLevelName;
        string _file = "Configs/" + _sceneName + "_Splines";
        XmlDocument _xmlDoc = new XmlDocument();
        // With no resolver, loading the XML does not fetch any external entities or DTDs.
        _xmlDoc.XmlResolver = null;
        // If the asset is missing, Resources.Load returns null and reading .text throws.
        TextAsset _textAsset = (TextAsset)Resources.Load(_file, typeof(TextAsset));
        _xmlDoc.LoadXml(_textAsset.text);
        // The root element must be Splines, and each of its children describes one spline.
        XmlNodeList _splineList = _xmlDoc.SelectSingleNode("Splines").ChildNodes;
        foreach (XmlElement _spline in _splineList)
        {
            string _name = _spline.GetAttribute("name");
            SplineData _data = new SplineData();
            // Enum.Parse is case-sensitive and throws on an unknown or missing name. bool.Parse
            // throws on anything but true or false, and GetAttribute returns an empty string when
            // the attribute is absent.
            _data.orientationMode = (eOrientationMode)System.Enum.Parse(typeof(eOrientationMode), _spline.GetAttribute("orient_mode"));
            _data.wrapMode = (eWrapMode)System.Enum.Parse(typeof(eWrapMode), _spline.GetAttribute("wrap_mode"));
            _data.autoClose = bool.Parse(_spline.GetAttribute("auto_close"));
            _data.crossSceneLayer = false;

            string _strCrossSceneLayer = _spline.GetAttribute("cross_scene_layer");
            // cross_scene_layer is optional. When it is absent or empty the value stays false.
            if (_strCrossSceneLayer != null && _strCrossSceneLayer.Length > 0)
            {
                _data.crossSceneLayer = bool.Parse(_strCrossSceneLayer);
            }
            Debug.Log("LoadSpline, Spline name:" + _name + " orientMode:" + _data.orientationMode.ToString() + "  wrapMode:" + _data.wrapMode.ToString());

            XmlNodeList _nodeList = _spline.ChildNodes;
            foreach (XmlElement _node in _nodeList)
            {
                string _nodeName = _node.GetAttribute("name");
                // Every numeric attribute is required and parsed with a '.' decimal point, whatever
                // the device's culture.
                float _nodeBreakTime = float.Parse(_node.GetAttribute("break_time"), System.Globalization.CultureInfo.InvariantCulture);
                float _nodeDuration = float.Parse(_node.GetAttribute("duration_time"), System.Globalization.CultureInfo.InvariantCulture);
                float _nodeSpeed = float.Parse(_node.GetAttribute("speed"), System.Globalization.CultureInfo.InvariantCulture);
                // The event attributes are optional and become empty strings when absent.
                string _nodeEvent = _node.GetAttribute("event_name");
                string _nodeParams = _node.GetAttribute("event_params");
                float _nodePosX = float.Parse(_node.GetAttribute("x"), System.Globalization.CultureInfo.InvariantCulture);
                float _nodePosY = float.Parse(_node.GetAttribute("y"), System.Globalization.CultureInfo.InvariantCulture);
                float _nodePosZ = float.Parse(_node.GetAttribute("z"), System.Globalization.CultureInfo.InvariantCulture);
                float _nodeQuatX = float.Parse(_node.GetAttribute("qx"), System.Globalization.CultureInfo.InvariantCulture);
                float _nodeQuatY = float.Parse(_node.GetAttribute("qy"), System.Globalization.CultureInfo.InvariantCulture);
                float _nodeQuatZ = float.Parse(_node.GetAttribute("qz"), System.Globalization.CultureInfo.InvariantCulture);
                float _nodeQuatW = float.Parse(_node.GetAttribute("qw"), System.Globalization.CultureInfo.InvariantCulture);

                Vector3 _posOffset = new Vector3(_nodePosX, _nodePosY, _nodePosZ);
                Quaternion _quatOffset = new Quaternion(_nodeQuatX, _nodeQuatY, _nodeQuatZ, _nodeQuatW);

                SplineNode _splineNode = new SplineNode(_nodeName, _posOffset, _quatOffset, _nodeBreakTime, _nodeSpeed, _nodeEvent, _nodeParams);
                // Duration is not a constructor argument, so it is set afterwards.
                _splineNode.durationTime = _nodeDuration;
                _data.nodes.Add(_splineNode);
            }

            splines.Add(_name, _data);
        }
        Debug.Log("LoadSplines finished. file:" + _file);
    }
}
