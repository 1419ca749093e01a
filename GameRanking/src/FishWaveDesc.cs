/*
 * Attaches one FishWaveData instance to a GameObject through a public component field.
 */
using UnityEngine;
using ProtoBuf;

public class FishWaveDesc:MonoBehaviour
{
	public FishWaveData waveData=new FishWaveData();
}
