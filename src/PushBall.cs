/*
 * Moves one ball along a CurvySpline each frame by advancing its position tf with MoveBy and loop
 * clamping. The speed comes from global flags: 4 after game over, 0 during ZanTing, negative half
 * of GameRunSpeed during DaoLiu, and otherwise half of GameRunSpeed or GameRushSpeed while
 * sprinting. LongNum 1 ties the ball to ListObjLong1, and any other value to ListObjLong2.
 * Touching a "die" trigger removes the ball from its list and destroys it.
 */
using UnityEngine;

public class PushBall : MonoBehaviour {


	internal bool isExe=false;
	internal float tf;
	int dir;
	float Speed;
	internal CurvySpline main;
	internal float distanced;
	internal bool isSprint=false;
	internal bool isDie=false;
	internal int LongNum;
	private float  SprintTime;

	// Use this for initialization
	void Start () 
	{
		isExe = false;
		// Speed is still 0 when Start runs, so dir starts as 1.
		dir=Speed>=0?1:-1;
		isDie = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!isDie) {
						if (!Totalcontrol.isStop) {
								distanced = main.TFToDistance (tf);
								if (Totalcontrol.isGameOver) {
										Speed = 4f;
								} else if (!Totalcontrol.isRunFardStop && !Totalcontrol.isAllRunBack) {
										if (LongNum == 1) { 
												// The list must hold at least one entry, because
												// Count - 1 indexes it. When this ball is the last
												// one and under 36 units along the spline,
												// CreateBalls.CountTime1 is reset to 0.
												if (Totalcontrol.ListObjLong1 [Totalcontrol.ListObjLong1.Count - 1].gameObject == this.gameObject && distanced < 36) {
														CreateBalls.CountTime1 = 0;
												}

												// While isGo1 is false, Speed keeps whatever value
												// the previous frame gave it.
												if (CreateBalls.isGo1) {
														if (isSprint) {
																SprintTime += Time.deltaTime;
																// The sprint ends once its accumulated time passes
																// Totalcontrol.RushTime. While isExe is set, the
																// ball holds still during the sprint.
																if (SprintTime > Totalcontrol.RushTime) {
																		isSprint = false;
																}
																if (!isExe) {
																		Speed = CreateBalls.GameRushSpeed;
																} else {
																		Speed = 0;
																}
														} else {
																Speed = CreateBalls.GameRunSpeed * 0.5f;
														}
												}
										} else {
												if (Totalcontrol.ListObjLong2 [Totalcontrol.ListObjLong2.Count - 1].gameObject == this.gameObject && distanced < 36) {
														CreateBalls.CountTime2 = 0;
												}

												if (CreateBalls.isGo2) {
														if (isSprint) {
																SprintTime += Time.deltaTime;
																if (SprintTime > Totalcontrol.RushTime) {
																		isSprint = false;
																}
																if (!isExe) {
																		Speed = CreateBalls.GameRushSpeed;
																} else {
																		Speed = 0;
																}
														} else {
																Speed = CreateBalls.GameRunSpeed * 0.5f;
														}
												}
										}
								} else {
										//停顿和倒流时候的处理
										if (Totalcontrol.isRunFardStop) {
												Speed = 0;
										} else if (Totalcontrol.isAllRunBack) {
												Speed = -0.5f * CreateBalls.GameRunSpeed;
										}
										isSprint = false;
								}
						
								// The frame step is Speed × deltaTime. A negative speed during
								// DaoLiu moves tf backwards along the loop.
								transform.position = main.MoveBy (ref tf, ref dir, Speed * Time.deltaTime, CurvyClamping.Loop);
								transform.rotation = main.GetOrientationFast (tf);
						}
				} else {
						//死亡之一，就是当它是其它小球推出的时候销毁自己
						Destroy (this.gameObject);
				}
	}

	void OnTriggerEnter(Collider other)
	{
		// The ball is removed from its list before it is destroyed, so later "last ball" checks
		// see the new tail.
		if (other.gameObject.tag == "die") {
						if (LongNum == 1) {
								Totalcontrol.ListObjLong1.Remove (this.gameObject);
						} else {
								Totalcontrol.ListObjLong2.Remove (this.gameObject);
						}
				
						Destroy (this.gameObject);

				}
	}

}
