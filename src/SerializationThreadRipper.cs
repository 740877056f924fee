/*
 * Runs a multithreaded round-trip check of the serializer. Run starts one thread per threadCount,
 * each handed its own SerializeTestData, and each thread serializes and deserializes that object
 * runCount times, logging whether the result compares equal. Threads are started but never joined,
 * so Run returns while they still work.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BattleTech.Serialization;
using UnityEngine;

[SerializableContract("TestWrapper")]
public class TestWrapper
{
    [SerializableMember(SerializationTarget.All)]
    public List<sList> listData = new List<sList>();

}

public class SerializationThreadRipper
{
    private List<SerializeTestData> testData = new List<SerializeTestData>();
    private List<Thread> testThreads = new List<Thread>();

    private int runCount = 4;
    private int threadCount = 2;

    public SerializationThreadRipper(int _runCount, int _threadCount)
    {
        runCount = _runCount;
        threadCount = _threadCount;
    }

    public SerializationThreadRipper()
    {
    }

    private void BasicTestRun()
    {
        // Both lists are cleared together so index i points to the same entry in each, which the
        // Start call relies on.
        testData.Clear();
        testThreads.Clear();

        for (int i = 0; i < threadCount; i++)
        {
            // Fields are seeded from the loop index, so thread 1 gets values 1 and 2 and the label
            // "test 1".
            testData.Add(new SerializeTestData(i, i + 1, true, string.Format("test {0}", i)));
            testThreads.Add(new Thread(SerializeData));
            testThreads[i].Start(testData[i]);
        }
    }

    private void SerializeData(object data)
    {
        SerializeTestData test = (SerializeTestData) data;
        // If the first Serialize call throws, this empty array is passed to Deserialize; on later
        // runs the previous run's bytes are reused.
        byte[] serializedData = new byte[0];
        SerializeTestData deserializeTest = new SerializeTestData();

        for (int i = 0; i < runCount; i++)
        {
            try
            {
                serializedData = Serializer.Serialize(test, SerializationTarget.All, TargetMaskOperation.HAS_ANY);
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }

            try
            {
                deserializeTest = Serializer.Deserialize<SerializeTestData>(serializedData, SerializationTarget.All, TargetMaskOperation.HAS_ANY, null);
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }

            if (test == deserializeTest)
            {
                Debug.Log(string.Format("Completed Serializer Run {0} with thread {1}", i, deserializeTest.intTest));
            }
            else
            {
                // Reports test.intTest because deserializeTest may still hold a default or earlier
                // object.
                Debug.Log(string.Format("Failed Serializer Run {0} with thread {1}", i, test.intTest));
            }
        }
    }

    public void NestedTest()
    {
    }

    public void Run()
    {
        BasicTestRun();
    }
}
