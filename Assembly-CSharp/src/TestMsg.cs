/*
 * Round-trips a filled MyMsg through MessagePack on Start and logs the Name read back.
 */
using MessagePack;
using UnityEngine;

public class TestMsg : MonoBehaviour
{
    void Start()
    {
        MyMsg myMsg = new MyMsg() { MsgId = 255, ErrorCode = 1, ErrorText = "text", Name = "name" };


        var bytes = MessagePackSerializer.Serialize(myMsg);
        Debug.Log(MessagePackSerializer.Deserialize<MyMsg>(bytes).Name);
    }


}
