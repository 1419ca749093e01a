/*
 * Moves a group of fish along a spline as a swarm in the same way as FishSwarm2Control, with
 * different tuning. Each MoveNormal steps spline time to a new goal point. A once-a-second random
 * draw may move the lead role to the next fish, which gets 20% more target speed. Each fish blends
 * the swim direction, the direction to the goal and separation, then eases its speed and turns and
 * moves. Speed easing does not use the fish's own Speed, and addPosition is scaled by the length
 * of the steering vector. Past the end, OnSplineEndPointArrived receives the end point.
 */
using UnityEngine;
using System;

public class FishSwarm3Control : FishControl {
	
	// 创鱼距离
	public float threeshold_distance=4.0f;

	public float chase_weight=0.3f;
	public float chase_force=0.5f;
	public float chase_attraction=0.3f;
	
	private const float goal_target_threeshold=0.1f;
	private const float chase_targetEpsilon = 0.0005f;
	
	private System.Random rand;
	
	public float chase_goal_move_distance=4.0f;// 曲线实际步长

	// 鱼游动速率加速度
	public float rotate_speed_gain=35.0f;
	
	public float target_angle_ratio = 2.0f;
	
	/// <summary>
	/// Seeds the Random for lead changes, so a given seed repeats the same switching sequence.
	/// </summary>
	public int xor_seed=1;
	
	/// <summary>
	/// Spline point plus offset at the current spline time; its previous value gives the swim
	/// direction. The first value is taken at time 0.0001 while spline time starts at 0.001.
	/// </summary>
	private Vector3 chaseGoalPos=new Vector3();
	private Quaternion chase_targetRotation=new Quaternion();
	
	/// <summary>
	/// Index of the fish currently given the 20% speed boost; it wraps to 0 after the last fish.
	/// </summary>
	private int curr_chase_lead_fish=0;
	private float count_down=0;
	
	public override bool Init (float floatSplineStartTime, string type, SplineInterpolator spline, GameObject group, bool isinited, float threes, Vector3 inpostion)
	{
		base.Init (floatSplineStartTime, type, spline, group, isinited, threes, inpostion);
		
		int count = m_fishes.Count;
		// A near-zero threshold becomes the mean neighbour distance in list order; positions 0, 2
		// and 6 on x give 3. One fish keeps the default, and index 0 must exist.
		if (threes < 0.00001f) {
			float distance_acc = 0;
			// Adds up the distances between neighbours in the group.
			Vector3 pos_last = m_fishes [0].m_transform.position;		
			for (int i = 1; i < count; i++) {
				Vector3 pos = m_fishes [i].m_transform.position;
				distance_acc += Vector3.Distance (pos_last, pos);
				pos_last = pos;
			}
			
			if (count > 1) {
				threeshold_distance = distance_acc / (count - 1);
			}
		} else
			threeshold_distance = threes;
		
		// The floor keeps the divisor in GetGroupMovement at or above 0.1.
		if (threeshold_distance < goal_target_threeshold) {
			threeshold_distance = goal_target_threeshold;
		}
		
		chaseGoalPos=m_spline.GetHermiteAtTime (0.0001f)+m_offset;
		rand=new System.Random(xor_seed);
		
		m_splineTime=0.001f;
		
		return true;
	}
	
	// 正常游动
	public override void MoveNormal( float dt )
	{	
		Vector3 chase_lastGoalPos = chaseGoalPos;
		
		// 鱼线性原始运动
		m_splineTime += dt;
		if (m_splineTime > m_spline.splineTotalTime) {
			Vector3 endPoint = m_spline.GetHermiteAtTime (m_spline.splineTotalTime - 0.001f,out chase_goal_move_distance)+m_offset;
			OnSplineEndPointArrived (endPoint);
			return;
		}
		
		chaseGoalPos = m_spline.GetHermiteAtTime (m_splineTime,out chase_goal_move_distance,m_nodeArrivalCallback)+m_offset;
		
		float spline_speed_temp=chase_goal_move_distance;//speed在骨骼动画重置成恒定值_spline_move_speed，暂存放到变量中
		
		int count = m_fishes.Count;
		float goal_move_distance_temp = 0;
		count_down += dt;
		if (count_down > 1.0f) {
			count_down = 0f;
			// Values 1 to 9 of the range -10 to 9 advance the lead, a 45% chance each second.
			int xor_result = rand.Next(-10, 10);
			if(xor_result>0){
				curr_chase_lead_fish++;
				if(curr_chase_lead_fish>=count){
				curr_chase_lead_fish=0;
				}
			}
		}
		for (int i = 0; i < count; i++) {
			FishAttrib fishStruct = m_fishes [i];
			Transform fish = fishStruct.m_transform;
			if(curr_chase_lead_fish == i){
				float advance_delta=0.2f;
				chase_goal_move_distance*=(1+advance_delta);
			}else{
				// Resetting from the stored spline value keeps the lead at 1.2 times the spline
				// speed rather than compounding the boost.
				chase_goal_move_distance=spline_speed_temp;
			}
			Vector3 pos=fish.transform.position;
			Vector3 dir_goal=(chaseGoalPos - pos);
			Vector3 dir_swim=chaseGoalPos - chase_lastGoalPos;
			
			//dir_local 代表设计行为方向
			Vector3 dir_local=(dir_swim.normalized * chase_force + dir_goal.normalized * chase_attraction);
			
			Vector3 independent_move= dir_local + GetGroupMovement(fish,i) * chase_weight;
			// A fish already on the goal point gets a target speed of 0.
			if((chaseGoalPos - fish.position).magnitude < chase_targetEpsilon){
				goal_move_distance_temp = 0;
			}else{
				goal_move_distance_temp = chase_goal_move_distance;
			}
			// 加事平滑过渡
			float weight_delta=goal_move_distance_temp - fishStruct._forwardSpeed;
			if (weight_delta < 0) {
				weight_delta*=-1;
			}
			
			if (weight_delta>0.00001) {
				// The step shrinks as the gap grows; ratio 2, gap 0.5 and dt 0.02 give 0.08, and
				// Lerp clamps values above 1.
				float speed_delta=target_angle_ratio/weight_delta*dt;
				fishStruct._forwardSpeed=Mathf.Lerp(fishStruct._forwardSpeed,goal_move_distance_temp,speed_delta);
			}
			Drive (fish,fishStruct,independent_move,fishStruct._forwardSpeed,dt);
			
			UpdateAnimAndScale(fish,fishStruct,dt);
		}
	}
	
	/// <summary>
	/// Sums unit vectors away from every other fish, weighted by closeness. Fish beyond the
	/// threshold get negative weights and attract; distance 6 with threshold 4 gives -0.5. The
	/// result is normalised.
	/// </summary>
	Vector3 GetGroupMovement (Transform fish,int index)
	{
		int count = m_fishes.Count;
		Vector3 dirSum = Vector3.zero;
		// separation
		Vector3 dir;
		
		for(int i=0; i<count; i++){
			if(i==index){
				continue;
			}
			FishAttrib fishStruct = m_fishes[i];
			Transform fish_2=fishStruct.m_transform;
			dir = fish.position - fish_2.position;
			// Repulsion weight is threshold minus distance, all divided by threshold, e.g. (4 - 2)/4
			// = 0.5.
			dirSum+=dir.normalized*((threeshold_distance-dir.magnitude)/threeshold_distance);
		}
		return dirSum.normalized;
	}
	
	void Drive (Transform fish,FishAttrib fishAttrib,Vector3 dir,float speed,float dt)
	{
		// Steering vectors too short to normalise leave the fish and its addPosition untouched.
		if (dir.sqrMagnitude<0.0000001f)
		{return;}
		
		Vector3 targetDir=dir.normalized;
		
		float MAX_speed = speed; //根据当前情况调整
		
		Vector3 loc=fish.position;
		
		//加入前进方向线
		Debug.DrawLine(loc,chaseGoalPos,Color.blue);
		
		Quaternion rot=fish.rotation;
		chase_targetRotation.SetLookRotation(targetDir);
		// The turn rate is about gain × speed / 0.9 degrees per second; gain 35 at speed 0.9 turns
		// about 35 degrees per second, with Slerp clamping near the target.
		float angle=rotate_speed_gain*(speed/0.9f)/Quaternion.Angle(rot,chase_targetRotation)*dt;
		fish.transform.rotation=Quaternion.Slerp(rot,chase_targetRotation,angle);//attraction
		
		fish.Translate(Vector3.forward*MAX_speed*dt);

		// Scaled by the steering vector's length; for example, length 0.8, speed 2 and dt 0.02
		// give 0.032 along targetDir.
		fishAttrib.addPosition=targetDir * MAX_speed * dt * dir.magnitude;
	}
}
