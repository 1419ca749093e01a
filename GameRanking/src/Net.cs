// Stand-in for the Scut network client library's Net: request packs, Send and the three callbacks.
// It sits in the game because it names the game's ActionType, ActionParam, ActionResult,
// ActionFactory, CustomHeadFormater and ErrorCode; the TCP round trip is NetWriter.Send
// (stubs/Scut). Each Send completes its round trip before it returns and calls the callbacks on the
// caller's (main) thread. Written from NetLogic's calls.
using System;
using System.Collections.Generic;

public class Net
{
    public enum Status
    {
        eStartRequest,
        eEndRequest,
    }

    public enum eEncodeType
    {
        ET_Com1,
    }

    /// <summary>Milliseconds to connect, and then to get the answer.</summary>
    const int TimeOut = 5000;

    static Net _instance;

    public static Net Instance
    {
        get
        {
            if (_instance == null)
                _instance = new Net();
            return _instance;
        }
    }

    /// <summary>Set by NetLogic; this stand-in gets no pushed data to hand it.</summary>
    public Func<int, ActionResult, bool> ProcessCommonDataCallback;

    /// <summary>Start and end of a request sent with showLoading.</summary>
    public Action<Status, int, string> ProcessRequestCallback;

    /// <summary>(code, package, action id, message) for every non-zero result: -1 no connection,
    /// -2 no answer in time, else the server's status.</summary>
    public Action<int, NetPackage, int, string> ProcessErrorCallback;

    IHeadFormater headFormater = new CustomHeadFormater();

    Dictionary<ActionType, object> requestPacks = new Dictionary<ActionType, object>();

    /// <summary>A new request pack that the next Send of this action sends.</summary>
    public T GetRequestPack<T>(ActionType actionType) where T : new()
    {
        T pack = new T();
        requestPacks[actionType] = pack;
        return pack;
    }

    public void Send(ActionType actionType, Action<int, ActionResult> callback, bool showLoading, eEncodeType encodeType)
    {
        int actionId = (int)actionType;
        object pack;
        requestPacks.TryGetValue(actionType, out pack);
        requestPacks.Remove(actionType);

        GameAction action = ActionFactory.Create(actionId);
        if (action == null)
        {
            Finish(actionId, (int)ErrorCode.ConnectError, "no action class for " + actionId, null, null, callback);
            return;
        }

        NetWriter writer = new NetWriter();
        action.WriteRequest(writer, new ActionParam(pack));

        if (showLoading && ProcessRequestCallback != null)
            ProcessRequestCallback(Status.eStartRequest, 0, null);

        int code = (int)ErrorCode.Success;
        string message = null;
        byte[] answer = null;
        try
        {
            answer = writer.Send(actionId, TimeOut);
        }
        catch (TimeoutException ex)
        {
            code = (int)ErrorCode.TimeOutError;
            message = ex.Message;
        }
        catch (Exception ex)
        {
            code = (int)ErrorCode.ConnectError;
            message = ex.GetBaseException().Message;
        }

        if (showLoading && ProcessRequestCallback != null)
            ProcessRequestCallback(Status.eEndRequest, answer == null ? 0 : answer.Length, message);

        ActionResult result = null;
        if (code == (int)ErrorCode.Success)
        {
            PackageHead head;
            byte[] body;
            try
            {
                if (!headFormater.TryParse(answer, out head, out body))
                    throw new FormatException("bad answer to " + actionId);
                action.ReadResponse(head, body);
                code = head.ErrorCode;
                result = action.GetResponseData();
            }
            catch (Exception ex)
            {
                code = (int)ErrorCode.ConnectError;
                message = ex.Message;
            }
        }
        Finish(actionId, code, message, new SocketPackage { length = answer == null ? 0 : answer.Length, t = DateTime.Now }, result, callback);
    }

    void Finish(int actionId, int code, string message, NetPackage package, ActionResult result, Action<int, ActionResult> callback)
    {
        if (code != (int)ErrorCode.Success && ProcessErrorCallback != null)
            ProcessErrorCallback(code, package, actionId, message);
        if (callback != null)
            callback(code, result ?? new ActionResult(null));
    }
}
