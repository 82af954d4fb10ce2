/*
 * Drives one ball in a chain-matching game. A ball either flies free after being shot or rides a
 * CurvySpline as a member of chain 1 or chain 2, chosen by LongNum and held in Totalcontrol's
 * Obj_long and ListObjLong collections. Each frame Update calls OnRun1 or OnRun2, which measure
 * the spline gap to the neighbour at id+1, run a BunState machine to set Speed, and then move the
 * ball along the spline. When a free ball touches a chain ball, GameCollider1/2 inserts it,
 * RunUp1/2 nudges the balls ahead forward, and Eliminate1/2 gathers same-named neighbours and
 * marks them dead. OnDie then removes them; each "1"/"2" method pair mirrors the other against its
 * chain's collections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SpriteBall : MonoBehaviour {

		/// <summary>
		/// 碰撞在一起的子弹状态.
		/// 向前滚动
		/// 静止状态
		/// 后退
		/// 受后面小球的推力
		/// 死亡的情况
		/// </summary>
		public enum BunState
		{
			/// <summary>
			/// Farward sets speed from the gap behind; Still holds speed at zero and creeps to keep
			/// the gap between 0.41 and 0.43; Backward drives at -2.5 until it meets a running-back
			/// ball; Execute holds still; Die lasts one frame, runs the elimination check and then
			/// returns to Farward.
			/// </summary>
			Farward	 = 0,
			Still    = 1,
			Backward = 2,
			Execute  = 3,
			Die      = 4,
		};

		/// <summary>
		/// Balls matched by the current Eliminate pass; it is cleared at the start of every pass
		/// and at a ZhaDan(Clone) blast.
		/// </summary>
		List<GameObject> CdObj = new List<GameObject>();
		List<SpriteBall> RunUpball = new List<SpriteBall> ();
		/// <summary>
		/// Filled by BackwardRun with this ball plus the unbroken run of balls ahead of it, and
		/// rebuilt on every call.
		/// </summary>
		List<SpriteBall> backBalls = new List<SpriteBall> ();
		/// <summary>
		/// Makes the game-over length check run only once per ball.
		/// </summary>
		bool isCheckover;
		/// <summary>
		/// Set at game over when id equals Obj_long.Length - 3; OnTriggerEnter then clears the
		/// whole chain list before removing this ball.
		/// </summary>
		bool isDieOver;
		/// <summary>
		/// Copied into ColorId in Start and again every Update, so a change to Colordex shows up in
		/// ColorId on the next frame.
		/// </summary>
		public int Colordex;
		[HideInInspector]
		internal int ColorId;
		public GameObject DesParticl;
		public GameObject CollParticl;
		/// <summary>
		/// Visible only while the ball is in a chain and the shadow's x Euler angle lies between
		/// 230 and 310.
		/// </summary>
		public GameObject Shadew;
		Vector3 BallPos;
		/// <summary>
		/// Its position is stored in BallPos when a collision begins, so the visual can stay at the
		/// point of impact.
		/// </summary>
		public GameObject Myball;
		/// <summary>
		/// The visual part. It spins every frame, is moved out of this transform during insertion,
		/// and is put back under it by Eliminate.
		/// </summary>
		public GameObject MyselfObj;
		[HideInInspector]
		internal CurvySpline main;   
		/// <summary>
		/// Spline parameter; OnRun converts it each frame into the length value distanced, and all
		/// spacing rules compare those lengths.
		/// </summary>
		[HideInInspector]
		internal float tf;                              //小球的进度
		/// <summary>
		/// 小球的速度
		/// </summary>
		[HideInInspector]
		internal float Speed;
		/// <summary>
		/// 小球是否被占用？
		/// </summary>
		[HideInInspector]
		internal bool isBusy;                             //是否占用
		/// <summary>
		/// 链.
		/// </summary>
		[HideInInspector]
		internal int LongNum = 1;
		/// <summary>
		/// 小球的Id:即在链中的ID
		/// </summary>
		[HideInInspector]
		internal int id;                                 // 小球所在链的ID
		/// <summary>
		/// OnDie is started again on every frame while isDie is set; this flag keeps DesParticl to
		/// a single spawn.
		/// </summary>
		bool isdes = true;
		/// <summary>
		/// 是否是撞到游戏球变成的小球
		/// </summary>
		[HideInInspector]
		internal bool isChaZhi = false;
		/// <summary>
		/// 小球是否爆炸
		/// </summary>
		[HideInInspector]
		internal bool isDie;
		/// <summary>
		/// 小球是否被激光击中
		/// </summary>
		[HideInInspector]
		internal bool isLightHit = false;  
		/// <summary>
		/// 小球的方向:1表示从前往后，-1表示从后往前
		/// </summary>
		public int dir;       
		/// <summary>
		/// 我是否链接到后面的小球 : 是否是后面没有小球直接挨着
		/// </summary>
		[HideInInspector]
		internal bool isConnect = false;        
		/// <summary>
		/// 我和后面的小球是否后退
		/// </summary>
		[HideInInspector]
		internal bool isRunBack = false;
		/// <summary>
		/// 小球的进度
		/// </summary>
		[HideInInspector]
		internal float distanced;
		/// <summary>
		/// 是否检查消除 
		/// </summary>
		[HideInInspector]
		internal bool isCheckEmi = false;
		/// <summary>
		/// 是否反向消除 也就是保证后面的球在后退时先消除
		/// </summary>
		[HideInInspector]         
		internal bool isRunBackEmit=false;
		/// <summary>
		/// Mirrors id on every frame, so the chain index can be read in the Inspector.
		/// </summary>
		public float Ln;

		private Vector3 ChaZhiPos;
		/// <summary>
		/// 第几个小球
		/// </summary>
		int index;
		/// <summary>
		/// 小球是否已被射出
		/// </summary>
		bool isShooting;
		/// <summary>
		/// Counts the frames of the isChaZhi nudge; the nudge ends when the count reaches 6.
		/// </summary>
		float TimeCount1;
		/// <summary>
		/// Spline length between this ball and the entry at id+1, which sits behind it. For
		/// example, 5.30 - 4.88 gives 0.42, which lies inside the 0.41–0.43 spacing band.
		/// </summary>
		float intervals;
		/// <summary>
		/// 激光中的球后退的长度
		/// </summary>
		[HideInInspector]
		internal float BackDistance;
		/// <summary>
		/// Laser中小球的后退
		/// </summary>
		internal float BackP;
		/// <summary>
		/// Total forward nudge that RunUp1/2 assigns. Still and Backward add RunP/6 on each of 6
		/// frames, measured from the freshly computed distanced, so 0.42 arrives as 0.07 per frame.
		/// </summary>
		[HideInInspector]
		internal float  RunP;

		/// <summary>
	    /// 小球是否处于疾跑状态
	    /// </summary>
		[HideInInspector]
		internal bool isSprint;
		/// <summary>
		/// Counts time while isSprint is set. In Farward, sprinting ends once this passes
		/// Totalcontrol.RushTime.
		/// </summary>
		[HideInInspector]
		internal float SprintTime;
		/// <summary>
		/// Decides whether the current Eliminate pass looks for matches at all.
		/// </summary>
		bool isEmite;
		/// <summary>
		/// Must be true for an Eliminate pass to remove balls. GameCollider and a match found
		/// behind set it, and BackwardRun clears it.
		/// </summary>
		bool istwoCheck;
		[HideInInspector]
		internal BunState state;

		// Use this for initialization
		void Start () {
			// Resets the ball to a fresh, free Farward state with no sprint and zero speed. dir
			// starts at 1 because MoveBy reads it and may change it by ref.
			ColorId = Colordex;
			isLightHit = false;
			SprintTime = 0;
			state = BunState.Farward;
			RunUpball.Clear ();
			TimeCount1 = 0;
			isShooting = false;
			isRunBack = false;
			Speed = 0;
			isConnect = true;
			isDie = false;
			dir = 1;
		}



		void Update()
		{
			ColorId = Colordex;
			// A free ball never shows its shadow.
			if (!isBusy) {
				Shadew.gameObject.SetActive (false);
			}
			else {
				if (Shadew.transform.eulerAngles.x > 310 || Shadew.transform.eulerAngles.x < 230) {
					Shadew.gameObject.SetActive (false);
				}
				else {
					Shadew.gameObject.SetActive (true);
				}
			}
			Ln = id;
			// A dead ball stops moving and only runs OnDie; while Totalcontrol.isStop is set, a
			// living ball skips movement entirely.
			if (!isDie) {
				if (!Totalcontrol.isStop) {
					if (LongNum == 1) {
						OnRun1 ();
					} else {
						OnRun2 ();
					}
				}
			} else {
				StartCoroutine(OnDie());
			}

		}

		/// <summary>
		/// 链 1 的运行
		/// </summary>
		void OnRun1()
		{
			// Gap and state logic run only for balls in a chain and only before game over. A ball
			// at id reads entry id+1, so Obj_long1 must always hold an entry behind every ball.
			if (isBusy && !Totalcontrol.isGameOver) {
				distanced = main.TFToDistance (tf);
				// Entries named Push(Clone) carry a PushBall rather than a SpriteBall, so the
				// component is chosen by name.
				if (Totalcontrol.Obj_long1[id + 1].gameObject.name != "Push(Clone)") {
					intervals = distanced - Totalcontrol.Obj_long1 [id + 1].GetComponent<SpriteBall> ().distanced;
				} else {
					intervals = distanced - Totalcontrol.Obj_long1 [id + 1].GetComponent<PushBall> ().distanced;
				}
				// When the entry ahead is a Push(Clone) within 0.42: sprint stops on the whole
				// chain, the push is flagged dead and passed to RefreshLong1, connections are
				// rechecked, and the ball then read at id-1 is sent backward with a pending match
				// check.
				if (id > 1) {
					if (Totalcontrol.Obj_long1[id - 1].gameObject.name == "Push(Clone)") {
						if (Totalcontrol.Obj_long1[id - 1].GetComponent<PushBall>().distanced - distanced < 0.42f) {
							Sleep1 ();
							Totalcontrol.Obj_long1 [id - 1].GetComponent<PushBall> ().isDie = true;
							Totalcontrol.RefreshLong1 (Totalcontrol.Obj_long1 [id - 1].gameObject);
							Totalcontrol.CheckConnect1 ();
							Totalcontrol.Obj_long1 [id - 1].GetComponent<SpriteBall> ().isCheckEmi = true;
							Totalcontrol.Obj_long1 [id - 1].GetComponent<SpriteBall> ().BackwardRun1 ();
							Totalcontrol.Obj_long1 [id - 1].GetComponent<SpriteBall> ().istwoCheck = false;
						}
						else if (Totalcontrol.Obj_long1[id - 2].gameObject.name == "Push(Clone)") {
							Totalcontrol.Obj_long1 [id - 1].GetComponent<PushBall> ().isDie = true;
							Totalcontrol.RefreshLong1 (Totalcontrol.Obj_long1 [id - 1].gameObject);
							Totalcontrol.CheckConnect1 ();
						}
					}
				}
				switch (state) {
					case BunState.Farward:
						#region  向前滚动
						// While the chain is sprinting, the ball runs at GameRushSpeed. A stop or
						// run-back order ends the sprint and sets CreateBalls.RushTime to what is
						// left of 3; after 1.2 s of sprint that is 1.8.
						if (isSprint && CreateBalls.isGo1) {							
							SprintTime += Time.deltaTime;
							if (SprintTime > Totalcontrol.RushTime) {
								isSprint = false;
								SprintTime = 0;
								Speed = 0.5f * CreateBalls.GameRunSpeed;
							}
							Speed = CreateBalls.GameRushSpeed;
							if (Totalcontrol.isRunFardStop) {
								CreateBalls.RushTime = 3 - SprintTime;
								isSprint = false;
							}
							if (Totalcontrol.isAllRunBack) {
								CreateBalls.RushTime = 3 - SprintTime;
								isSprint = false;
							}
						}
						// Insertion nudge: 0.06 per frame for 6 frames, which moves the ball 0.36
						// ahead of where each frame found it.
						if (isChaZhi) {
							tf = main.DistanceToTF (distanced + 0.06f);
							TimeCount1++;
							if (TimeCount1 == 6) {
								isChaZhi = false;
								TimeCount1 = 0;
							}
						} else {
							// With normal motion and no sprint, a gap larger than 0.43 slows the
							// ball to 0.47 × GameRunSpeed so the ball behind can close in.
							// Otherwise it runs at 0.5 ×; with GameRunSpeed 2 that is 0.94 against
							// 1.0.
							if (!Totalcontrol.isRunFardStop && !Totalcontrol.isAllRunBack) {
								if (!isSprint) {
									if (intervals > 0.43f) {
										Speed = 0.47f * CreateBalls.GameRunSpeed;
									} else {
										Speed = 0.5f * CreateBalls.GameRunSpeed;
									}
									if (intervals < 0.4f) {
										Speed = 0.5f * CreateBalls.GameRunSpeed;
									}
								}
							} else {
								// Global orders win over gap speed: isRunFardStop halts the ball,
								// and isAllRunBack reverses it at half the run speed.
								if (!isSprint) {
									if (Totalcontrol.isRunFardStop) {
										Speed = 0;
									} else if (Totalcontrol.isAllRunBack) {
										Speed = -0.5f * CreateBalls.GameRunSpeed;
									}
								}

							}
						}
						#endregion
						// If the ball behind is closer than 0.41, this ball is also pushed ahead
						// by 0.3 length units per second on top of Speed.
						if (intervals < 0.41f && !Totalcontrol.isAllRunBack) {
							tf += main.DistanceToTF (Time.deltaTime * 0.3f);
						}
						break;
					// Still keeps the spacing band by hand. With Speed at zero, a gap above 0.43
					// (when not running back) makes the ball creep back at 0.3 per second, and a
					// gap below 0.41 makes it creep forward.
					case BunState.Still:
						#region  静止状态:当后面不超过本身0.43时后面的会前进，超过0.42时后退，说明本身正在消除即共线时间相等
						if (isSprint) {
							SprintTime += Time.deltaTime;
						}
						if (isChaZhi) {
							tf = main.DistanceToTF (distanced + RunP / 6);
							TimeCount1++;
							if (TimeCount1 == 6) {
								isChaZhi = false;
								TimeCount1 = 0;
							}
						} else {
							if (!Totalcontrol.isAllRunBack) {
								Speed = 0;
								if (intervals > 0.43f && !isRunBack) {
									tf -= main.DistanceToTF (Time.deltaTime * 0.3f);
								} else if (intervals < 0.41f) {
									tf += main.DistanceToTF (Time.deltaTime * 0.3f);
								}
							} else {
								Speed = -0.5f * CreateBalls.GameRunSpeed;							
							}
							// A running-back ball rechecks connections once the ball behind comes
							// within 0.85 while sprinting, or 0.43 otherwise.
							if (isRunBack) {
								if (isSprint) {
									if (intervals < 0.85f) {
										Totalcontrol.CheckConnect1 ();
									}
								} else {
									if (intervals < 0.43f) {
										Totalcontrol.CheckConnect1 ();
									}
								}

                                 // GameObject names stand for ball kinds throughout. If the ball
                                 // behind has the same name, or either ball is Caidan(Clone), this
                                 // run goes backward with a match check pending; behind a
                                 // Push(Clone) it goes backward with no check.
                                 if (Totalcontrol.Obj_long1[id+1].gameObject.name == this.gameObject.name
                                  ||  this.gameObject.name == "Caidan(Clone)"
                                  || Totalcontrol.Obj_long1[id+1].gameObject.name == "Caidan(Clone)") {
									isCheckEmi = true;
									BackwardRun1 ();
								} else if (Totalcontrol.Obj_long1[id+1].gameObject.name == "Push(Clone)") {
									isCheckEmi = false;
									BackwardRun1 ();
								}
							}
						}
						#endregion
						break;
					// Backward drives the ball at -2.5 each frame. Once a running-back ball comes
					// within 0.5, it spawns the collision particle and switches to Die.
					case BunState.Backward:
						#region  当小球发出爆炸请求打到 其他球使小球的状态为后退时，遇到球变为死亡
						if (isSprint) {
							SprintTime += Time.deltaTime;
						}
						if (isChaZhi) {
							tf = main.DistanceToTF (distanced + RunP/6);
							TimeCount1++;
							if (TimeCount1 == 6) {
								isChaZhi = false;
								TimeCount1 = 0;
							}
						}
						if (isRunBack) {
							if (intervals < 0.5f) {
								Speed = 0.5f * CreateBalls.GameRunSpeed;
								Instantiate (CollParticl, transform.position, transform.rotation);
								state = BunState.Die;
							}
						}
						Speed = -2.5f;
						#endregion
						break;
					// Execute holds still while another ball resolves its Die frame.
					case BunState.Execute:
						#region  执行状态:当上面的小球消除后下面的小球要收到影响而进入执行状态: 后面的小球会继续前进
						if (isSprint) {
							SprintTime += Time.deltaTime;
						}
						Speed = 0;
						#endregion
						break;
					// Die lasts one frame. Executed1 freezes the rest of the chain; a pending
					// match check raises the combo count and starts Eliminate1, otherwise only
					// connections are rechecked; then the ball returns to Farward.
					case BunState.Die:
						#region  当消除状态发生时要进入死亡状态:唯一的死亡状态
						if (isSprint) {
							SprintTime += Time.deltaTime;
						}
						if (!Totalcontrol.isAllRunBack) {
							Speed = 0;
						} else {
							Speed = 0.5f * CreateBalls.GameRunSpeed;
						}
						Executed1 ();
						if (isCheckEmi) {
							Totalcontrol.ConBosCount++;
							StartCoroutine (Eliminate1 ());
						} else {
							Totalcontrol.CheckConnect1 ();
						}
						state = BunState.Farward;
						#endregion
						break;
				}
			}
			//states 为重要状态
			if (isBusy) {
				// At game over every chained ball runs at speed 4. The ball at Length - 3 is
				// flagged once, so its exit can clear the chain list.
				if (Totalcontrol.isGameOver) {
					if (isCheckover == false) {
						isCheckover = true;
						if (Totalcontrol.Obj_long1.Length - 3 == id) {
							isDieOver = true;
						}
					}
					Speed = 4;	
				}
				// MoveBy with Loop clamping advances tf by Speed × deltaTime in spline length and
				// returns the new position.
				transform.position = main.MoveBy (ref tf, ref dir, Speed * Time.deltaTime, CurvyClamping.Loop);
				transform.rotation = main.GetOrientationFast (tf);
				// The visual rolls in step with speed. Caidan(Clone) turns about its up axis and
				// other balls about their forward axis.
				if (gameObject.name == "Caidan(Clone)") {
					MyselfObj.transform.Rotate (Vector3.up * Speed * 5);
				} else {
					MyselfObj.transform.Rotate (Vector3.forward * Speed * 5);
				}
			} else {
				// A free ball spins at ShootBall.RotaSpeed until it is shot, then travels straight
				// ahead. Speed is 0 before Shoot and 10 after it.
				if (!isShooting) {
					if (gameObject.name == "Caidan(Clone)" || gameObject.name == "ZhaDan(Clone)") {
						MyselfObj.transform.Rotate (Vector3.up * ShootBall.RotaSpeed);
					} else {
						MyselfObj.transform.Rotate (Vector3.forward * ShootBall.RotaSpeed);
					}
				}
				transform.Translate (Vector3.forward * Time.deltaTime * Speed);
			}
		}

		/// <summary>
		/// 链 2 的运行
		/// </summary>
		void OnRun2()
		{
			// Same flow as OnRun1 against chain 2's collections.
			if (isBusy && !Totalcontrol.isGameOver) {
				distanced = main.TFToDistance (tf);
				if (Totalcontrol.Obj_long2[id + 1].gameObject.name != "Push(Clone)") {
					intervals = distanced - Totalcontrol.Obj_long2 [id + 1].GetComponent<SpriteBall> ().distanced;
				} else {
					intervals = distanced - Totalcontrol.Obj_long2 [id + 1].GetComponent<PushBall> ().distanced;
				}
				if (id > 1) {
					if (Totalcontrol.Obj_long2[id - 1].gameObject.name == "Push(Clone)") {
						if (Totalcontrol.Obj_long2[id - 1].GetComponent<PushBall>().distanced - distanced < 0.42f) {
							Sleep2 ();
							Totalcontrol.Obj_long2 [id - 1].GetComponent<PushBall> ().isDie = true;
							Totalcontrol.RefreshLong2 (Totalcontrol.Obj_long2 [id - 1].gameObject);
							Totalcontrol.CheckConnect2 ();
							Totalcontrol.Obj_long2 [id - 1].GetComponent<SpriteBall> ().isCheckEmi = true;
							Totalcontrol.Obj_long2 [id - 1].GetComponent<SpriteBall> ().BackwardRun2 ();
							Totalcontrol.Obj_long2 [id - 1].GetComponent<SpriteBall> ().istwoCheck = false;
						}
						else if (Totalcontrol.Obj_long2[id - 2].gameObject.name == "Push(Clone)") {
							Totalcontrol.Obj_long2 [id - 1].GetComponent<PushBall> ().isDie = true;
							Totalcontrol.RefreshLong2 (Totalcontrol.Obj_long2 [id - 1].gameObject);
							Totalcontrol.CheckConnect2 ();
						}
					}
				}
				switch (state) {
					case BunState.Farward:
						#region  向前滚动
						if (isSprint && CreateBalls.isGo2) {							
							SprintTime += Time.deltaTime;
							if (SprintTime > Totalcontrol.RushTime) {
								isSprint = false;
								SprintTime = 0;
								Speed = 0.5f * CreateBalls.GameRunSpeed;
							}
							Speed = CreateBalls.GameRushSpeed;
							if (Totalcontrol.isRunFardStop) {
								CreateBalls.RushTime = 3 - SprintTime;
								isSprint = false;
							}
							if (Totalcontrol.isAllRunBack) {
								CreateBalls.RushTime = 3 - SprintTime;
								isSprint = false;
							}
						}
						if (isChaZhi) {
							tf = main.DistanceToTF (distanced + 0.06f);
							TimeCount1++;
							if (TimeCount1 == 6) {
								isChaZhi = false;
								TimeCount1 = 0;
							}
						} else {
							if (!Totalcontrol.isRunFardStop && !Totalcontrol.isAllRunBack) {
								if (!isSprint) {
									if (intervals > 0.43f) {
										// Differs from chain 1: a large gap slows the ball to 0.4
										// ×, and the tight-gap threshold is 0.41.
										Speed = 0.4f * CreateBalls.GameRunSpeed;
									} else {
										Speed = 0.5f * CreateBalls.GameRunSpeed;
									}
									if (intervals < 0.41f) {
										Speed = 0.5f * CreateBalls.GameRunSpeed;
									}
								}
							} else {
								if (!isSprint) {
									if (Totalcontrol.isRunFardStop) {
										Speed = 0;
									} else if (Totalcontrol.isAllRunBack) {
										Speed = -0.5f * CreateBalls.GameRunSpeed;
									}
								}
								
							}
						}
						#endregion
						if (intervals < 0.41f && !Totalcontrol.isAllRunBack) {
							// Chain 2 pushes the ball ahead at 0.6 per second when the ball behind
							// is too close, twice chain 1's rate.
							tf += main.DistanceToTF (Time.deltaTime * 0.6f);
						}
						break;
					case BunState.Still:
						#region  静止状态:当后面不超过本身0.43时后面的会前进，超过0.42时后退，说明本身正在消除即共线时间相等
						if (isSprint) {
							SprintTime += Time.deltaTime;
						}
						if (isChaZhi) {
							tf = main.DistanceToTF (distanced + RunP/6);
							TimeCount1++;
							if (TimeCount1 == 6) {
								isChaZhi = false;
								TimeCount1 = 0;
							}
						} else {
							if (!Totalcontrol.isAllRunBack) {
								Speed = 0;
							} else {
								Speed = -0.5f * CreateBalls.GameRunSpeed;
							}
							// Unlike chain 1, the spacing creep here also runs while isAllRunBack
							// is set.
							if (intervals > 0.43f && !isRunBack) {
								tf -= main.DistanceToTF (Time.deltaTime * 0.3f);
							} else if (intervals < 0.41f) {
								tf += main.DistanceToTF (Time.deltaTime * 0.3f);
							}
							if (isRunBack) {
								if (isSprint) {
									if (intervals < 0.85f) {
										Totalcontrol.CheckConnect2 ();
									}
								} else {
									if (intervals < 0.43f) {
										Totalcontrol.CheckConnect2 ();
									}
								}
								
								if (Totalcontrol.Obj_long2[id+1].gameObject.name == this.gameObject.name
									|| this.gameObject.name == "Caidan(Clone)"
									|| Totalcontrol.Obj_long2[id+1].gameObject.name == "Caidan(Clone)") {
									isCheckEmi = true;
									BackwardRun2 ();
								} else if (Totalcontrol.Obj_long2[id+1].gameObject.name == "Push(Clone)") {
									isCheckEmi = false;
									BackwardRun2 ();
								}
							}
						}
						#endregion
						break;
					case BunState.Backward:
						#region  当小球发出爆炸请求打到 其他球使小球的状态为后退时，遇到球变为死亡
						if (isSprint) {
							SprintTime += Time.deltaTime;
						}
						if (isChaZhi) {
							tf = main.DistanceToTF (distanced + RunP/6);
							TimeCount1++;
							if (TimeCount1 == 6) {
								isChaZhi = false;
								TimeCount1 = 0;
							}
						} 
						if (isRunBack) {
							if (intervals < 0.5f) {
								Speed = 0.5f * CreateBalls.GameRunSpeed;
								Instantiate (CollParticl, transform.position, transform.rotation);
								state = BunState.Die;
							}
						} 
						
						Speed = -2.5f;
						#endregion
						break;
					case BunState.Execute:
						#region  执行状态:当上面的小球消除后下面的小球要收到影响而进入执行状态: 后面的小球会继续前进
						if (isSprint) {
							SprintTime += Time.deltaTime;
						}
						Speed = 0;
						#endregion
						break;
					case BunState.Die:
						#region  当消除状态发生时要进入死亡状态:唯一的死亡状态
						if (isSprint) {
							SprintTime += Time.deltaTime;
						}
						if (!Totalcontrol.isAllRunBack) {
							Speed = 0;
						} else {
							Speed = 0.5f * CreateBalls.GameRunSpeed;
						}
						Executed2 ();
						if (isCheckEmi) {
							Totalcontrol.ConBosCount++;
							StartCoroutine (Eliminate2 ());
						} else {
							Totalcontrol.CheckConnect2 ();
						}
						state = BunState.Farward;
						#endregion
						break;
				}
			}
			//states 为重要状态
			if (isBusy) {
				// Game-over handling and spline movement match OnRun1, using Obj_long2's length.
				if (Totalcontrol.isGameOver) {
					if (isCheckover == false) {
						isCheckover = true;
						if (Totalcontrol.Obj_long2.Length - 3 == id) {
							isDieOver = true;
						}
					}
					Speed = 4;	
				}
				transform.position = main.MoveBy (ref tf, ref dir, Speed * Time.deltaTime, CurvyClamping.Loop);
				transform.rotation = main.GetOrientationFast (tf);
				if (gameObject.name == "Caidan(Clone)") {
					MyselfObj.transform.Rotate (Vector3.up * Speed * 5);
				} else {
					MyselfObj.transform.Rotate (Vector3.forward * Speed * 5);
				}
			} else {
				if (!isShooting) {
					if (gameObject.name == "Caidan(Clone)" || gameObject.name == "ZhaDan(Clone)") {
						MyselfObj.transform.Rotate (Vector3.up * ShootBall.RotaSpeed);
					} else {
						MyselfObj.transform.Rotate (Vector3.forward * ShootBall.RotaSpeed);
					}
				}
				transform.Translate (Vector3.forward * Time.deltaTime * Speed);
			}
		}

		/// <summary>
		/// 停止链上所有小球的疾跑
		/// </summary>
		void Sleep1()
		{
			// Clears isSprint on every entry of chain 1, reaching PushBall for Push(Clone)
			// entries.
			for (int a = 0; a < Totalcontrol.Obj_long1.Length; a++) {
				if (Totalcontrol.Obj_long1 [a].gameObject.name != "Push(Clone)") {
					Totalcontrol.Obj_long1 [a].GetComponent<SpriteBall> ().isSprint = false;
				} else {
					Totalcontrol.Obj_long1 [a].GetComponent<PushBall> ().isSprint = false;
				}
			}

		}

		void Sleep2()
		{
			// Chain 2 counterpart of Sleep1.
			for (int a = 0; a < Totalcontrol.Obj_long2.Length; a++) {
				if (Totalcontrol.Obj_long2 [a].gameObject.name != "Push(Clone)") {
					Totalcontrol.Obj_long2 [a].GetComponent<SpriteBall> ().isSprint = false;
				} else {
					Totalcontrol.Obj_long2 [a].GetComponent<PushBall> ().isSprint = false;
				}
			}
			
		}
		/// <summary>
		/// Spawns the destruction particle once, waits 0.1 s, counts a laser kill if isLightHit is
		/// set, then destroys the visual and the ball.
		/// </summary>
		IEnumerator OnDie()
		{
			if (isdes) {
				Instantiate (DesParticl, transform.position, transform.rotation);
				isdes = false;
			}
			yield return new WaitForSeconds (0.1f);
			if (isLightHit) {
				DirectShow.LightHitNum++;
			}
			Destroy (MyselfObj);
			Destroy (gameObject);


		}
		/// <summary>
		/// 爆炸球爆炸:爆炸对象的碰撞
		/// 多链的碰撞
		/// </summary>
		/// <param name="other">Other.</param>
		void OnTriggerEnter (Collider other) {
			// Exit triggers tagged die: the trigger's name picks which counter to decrement, while
			// LongNum picks which counter decides game over. Until that counter reaches 0 the ball
			// is only passed to the refresh call.
			if (other.gameObject.tag == "die") {
				if (other.gameObject.name == "die") {
					Totalcontrol.OverNum--;
				} else if (other.gameObject.name == "die1") {
					Totalcontrol.OverNum1--;
				}
				if (LongNum == 1) {
					if (Totalcontrol.OverNum <= 0) {
						Totalcontrol.isGameOver = true;
					} else {
						Totalcontrol.RefreshLong1 (gameObject);
					}
					// Once this ball carries isDieOver, its exit empties the whole chain list;
					// otherwise it removes only itself.
					if (Totalcontrol.ListObjLong1.Contains (gameObject)) {
						if (isDieOver) {
							Totalcontrol.ListObjLong1.Clear ();
						}
						Totalcontrol.ListObjLong1.Remove (gameObject);
					}
				} else {
					if (Totalcontrol.OverNum1 <= 0) {
						Totalcontrol.isGameOver = true;
					} else {
						Totalcontrol.RefreshLong2 (gameObject);
					}
					if (Totalcontrol.ListObjLong2.Contains (gameObject)) {
						if (isDieOver) {
							Totalcontrol.ListObjLong2.Clear ();
						}
						Totalcontrol.ListObjLong2.Remove (gameObject);
					}
				}
				Destroy (gameObject);
			}
			//链与链之间的碰撞
			if (other.gameObject.tag == "GameBall" && !isBusy) {
				BallPos = Myball.transform.position;
				Speed = 0;
				Instantiate (CollParticl, transform.position, transform.rotation);
				if (other.gameObject.GetComponent<SpriteBall> ().LongNum == 1) {
					LongNum = 1;
					GameCollider1 (other.gameObject);
				} else {
					LongNum = 2;
					GameCollider2 (other.gameObject);
				}

			}
	
			//当球跑除管道时
			if (other.gameObject.name == "border") {
				if (!isBusy) {
					Destroy (gameObject);
				}
				if (isDie) {
					Destroy (gameObject);
				}
			}


		}

		void GameCollider1(GameObject go)
		{
			// ZhaDan(Clone) plays the bomb sound; every other ball plays the normal collision
			// sound.
			if (gameObject.name != "ZhaDan(Clone)") {
				Totalcontrol.Instance.PlayAudioCollider ();
			} else {
				Totalcontrol.Instance.PlayAudioBomb ();
			}
			// Takes the hit ball's state: Farward or Backward carries over, and any other state
			// becomes Execute. Sprint status and time are copied too.
			if (go.GetComponent<SpriteBall> ().state == BunState.Farward) {
				state = BunState.Farward;
			} else if (go.GetComponent<SpriteBall> ().state == BunState.Backward) {
				state = BunState.Backward;
			} else {
				state = BunState.Execute;
			}
			isSprint = go.GetComponent<SpriteBall> ().isSprint;
			SprintTime = go.GetComponent<SpriteBall> ().SprintTime;
			// A new shot restarts the combo count, so only cascades that follow from this insert
			// raise it.
			Totalcontrol.ConBosCount = 0;
			// An angle over 90° means this ball sits behind the hit ball along its forward axis.
			// In that case it is added at the hit ball's id and takes the same tf, or 0.1 ahead
			// while sprinting.
			if (Vector3.Angle (transform.position - go.transform.position, go.transform.forward) > 90) {
				Totalcontrol.AddSprite1 (gameObject, go.GetComponent<SpriteBall> ().id);
				main = go.GetComponent<SpriteBall> ().main;
				if (isSprint) {
					tf = main.DistanceToTF (0.1f + go.GetComponent<SpriteBall> ().distanced);
				} else {
					tf = go.GetComponent<SpriteBall> ().tf;
				}
			} else {
				// Otherwise it is added at id - 1 and placed 0.44 ahead of the hit ball, just past
				// the 0.43 band, or 0.52 ahead while sprinting.
				Totalcontrol.AddSprite1 (gameObject, go.GetComponent<SpriteBall> ().id - 1);
				main = go.GetComponent<SpriteBall> ().main;
				if (isSprint) {
					tf = main.DistanceToTF (0.52f + go.GetComponent<SpriteBall> ().distanced);
				} else {
					tf = main.DistanceToTF (go.GetComponent<SpriteBall> ().distanced + 0.44f);
				}
			

			}
			go.GetComponent<SpriteBall> ().isRunBack = false;
			// Balls ahead of the new slot get forward nudges, so the insert does not overlap them.
			RunUp1 (id);
			// The visual stays where the impact happened while the logical ball jumps onto the
			// spline. Eliminate1 puts it back under this transform and snaps it home 1.5 s later.
			MyselfObj.transform.parent = transform.parent;
			MyselfObj.transform.position = BallPos;
			transform.parent = go.transform.parent;
			isConnect = false;
			isRunBack = false;
			isBusy = true;
			// Retagging lets later shots hit this ball too.
			transform.tag = "GameBall";
			MyselfObj.GetComponent<BallCheckin> ().initialize ();
			istwoCheck = true;
			StartCoroutine (Eliminate1 ());
		}

		void GameCollider2(GameObject go)
		{
			if (gameObject.name != "ZhaDan(Clone)") {
				Totalcontrol.Instance.PlayAudioCollider ();
			} else {
				Totalcontrol.Instance.PlayAudioBomb ();
			}
			if (go.GetComponent<SpriteBall> ().state == BunState.Farward) {
				state = BunState.Farward;
				
			} else if (go.GetComponent<SpriteBall> ().state == BunState.Backward) {
				state = BunState.Backward;
			} else {
				state = BunState.Execute;
			}
			isSprint = go.GetComponent<SpriteBall> ().isSprint;
			SprintTime = go.GetComponent<SpriteBall> ().SprintTime;
			Totalcontrol.ConBosCount = 0;
			if (Vector3.Angle (transform.position - go.transform.position, go.transform.forward) > 90) {
				Totalcontrol.AddSprite2 (gameObject, go.GetComponent<SpriteBall> ().id);
				main = go.GetComponent<SpriteBall> ().main;
				if (isSprint) {
					tf = main.DistanceToTF (0.1f + go.GetComponent<SpriteBall> ().distanced);
				} else {
					tf = go.GetComponent<SpriteBall> ().tf;
				}
			} else {
				Totalcontrol.AddSprite2 (gameObject, go.GetComponent<SpriteBall> ().id - 1);
				main = go.GetComponent<SpriteBall> ().main;
				if (isSprint) {
					tf = main.DistanceToTF (0.52f + go.GetComponent<SpriteBall> ().distanced);
				} else {
					tf = main.DistanceToTF (go.GetComponent<SpriteBall> ().distanced + 0.44f);
				}
				
			}
			go.GetComponent<SpriteBall> ().isRunBack = false;
			RunUp2 (id);
			MyselfObj.transform.parent = transform.parent;
			MyselfObj.transform.position = BallPos;
			transform.parent = go.transform.parent;
			isConnect = false;
			isRunBack = false;
			isBusy = true;
			transform.tag = "GameBall";
			MyselfObj.GetComponent<BallCheckin> ().initialize ();
			istwoCheck = true;
			StartCoroutine (Eliminate2 ());
		}



		/// <summary>
		/// 小球射出
		/// </summary>
		internal void Shoot()
		{
			// After this, Update carries the free ball forward at 10 units per second.
			isShooting = true;
			Speed = 10;
		}

		/// <summary>
		/// Walks from dex-1 toward the head and stops at a Push(Clone). The name test reads
		/// ListObjLong1 while the component comes from Obj_long1, so both must match by index.
		/// </summary>
		void RunUp1(int dex)
		{
			float distan = 0.42f;
			for (int a = dex-1; a >=0; a--) {
				if (Totalcontrol.ListObjLong1[a].gameObject.name == "Push(Clone)") {
					a = -1;
				} else {
					SpriteBall ball = Totalcontrol.Obj_long1 [a].GetComponent<SpriteBall> ();
					if (ball.isRunBack) {
						
						// A running-back ball within 0.9 is nudged by its gap minus 0.43, with a
						// floor of 0.3: a gap of 0.8 gives 0.37, and 0.6 gives 0.3. A gap of 0.9
						// or more ends the walk.
						if (ball.intervals < 0.9f) {
							distan = ball.intervals - 0.43f;
							if (distan < 0.3f) {
								distan = 0.3f;
							}
							ball.RunP = distan;
							ball.isChaZhi = true;
						} else {
							a = -1;
						}
					} else {
						// Other balls get the last computed value, which starts at 0.42, so one
						// shortened nudge carries on to every ball further ahead.
						ball.RunP = distan;
						ball.isChaZhi = true;
					}
				}

			}
		}

		void RunUp2(int dex)
		{
			float distan = 0.42f;
			for (int a = dex-1; a >=0; a--) {
				if (Totalcontrol.ListObjLong2[a].gameObject.name == "Push(Clone)") {
					a = -1;
				} else {
					SpriteBall ball = Totalcontrol.Obj_long2 [a].GetComponent<SpriteBall> ();
					if (ball.isRunBack) {
						
						if (ball.intervals < 0.9f) {
							distan = ball.intervals - 0.43f;
							if (distan < 0.3f) {
								distan = 0.3f;
							}
							ball.RunP = distan;
							ball.isChaZhi = true;
						} else {
							a = -1;
						}
					} else {
						ball.RunP = distan;
						ball.isChaZhi = true;
					}
				}
				
			}
		}

		/// <summary>
		/// 两个球的消除
		/// </summary>
		IEnumerator Eliminate1()
		{
			// A fresh insert (no pending check) waits 0.13 s and a chain-triggered check waits
			// 0.05 s before looking for matches.
			isEmite = false;
			if (!isCheckEmi) {              
                   yield return new WaitForSeconds(0.13f);
		    }else{
				yield return new WaitForSeconds(0.05f);
			}
			Totalcontrol.CheckConnect1 ();
			MyselfObj.transform.parent = transform;
			// Matching runs at the head of the chain. Elsewhere, a ball that is not running back
			// matches unless the ball ahead is running back with the same name; a running-back
			// ball matches only when the ball behind has a different name.
			if (id > 0) {
                    if (!isRunBack)
                    {
						if (Totalcontrol.Obj_long1[id-1].gameObject.name != "Push(Clone)") {
							if (Totalcontrol.Obj_long1[id - 1].GetComponent<SpriteBall>().isRunBack)
							{
								if (Totalcontrol.Obj_long1[id-1].gameObject.name != this.gameObject.name) {
									isEmite = true;
								}
							}else{
								isEmite = true;
							}
						} else {
							isEmite =  true;
						}
						
                    }
                    else
                    {
						if (Totalcontrol.Obj_long1[id+1].gameObject.name != this.gameObject.name)
						{
							isEmite = true;
						}
						
                    }
			}else{
				isEmite = true;
			}
            if (isEmite)
            {
				isCheckEmi = false;
				CdObj.Clear ();
				// Caidan(Clone) takes on the name of the ball behind it, unless that entry is a
				// Push(Clone) or this ball is running back.
				string matchName;
				if (Totalcontrol.Obj_long1 [id].gameObject.name == "Caidan(Clone)") {
					if (Totalcontrol.Obj_long1 [id + 1].gameObject.name != "Push(Clone)" && Totalcontrol.Obj_long1 [id].GetComponent<SpriteBall> ().isRunBack == false) {
						matchName = Totalcontrol.Obj_long1 [id + 1].gameObject.name;
					} else {
						matchName = Totalcontrol.Obj_long1 [id].gameObject.name;
					}
				} else {
					matchName = Totalcontrol.Obj_long1 [id].gameObject.name;
				}
				// Scans behind, stopping before the last entry. Each ball with the target name
				// within 0.6 of the previous one is collected; a Caidan(Clone) joins too and
				// switches the target to the ball after it. For names A, A, B, the scan collects
				// id+1 and stops at B.
				for (int a = id + 1; a < Totalcontrol.Obj_long1.Length - 1; a++) {
					if (Totalcontrol.Obj_long1 [a].gameObject.name == matchName) {
						if (Totalcontrol.Obj_long1 [(a - 1)].GetComponent<SpriteBall> ().distanced - Totalcontrol.Obj_long1 [a].GetComponent<SpriteBall> ().distanced < 0.6f) {
							istwoCheck = true;
							CdObj.Add (Totalcontrol.Obj_long1 [a].gameObject);
						} else {
							break;
						}
					} else if (Totalcontrol.Obj_long1 [a].gameObject.name == "Caidan(Clone)") {
						if (Totalcontrol.Obj_long1 [a + 1].gameObject.name != "Push(Clone)") {
							matchName = Totalcontrol.Obj_long1 [a + 1].gameObject.name;
						}
						if (Totalcontrol.Obj_long1 [(a - 1)].GetComponent<SpriteBall> ().distanced - Totalcontrol.Obj_long1 [a].GetComponent<SpriteBall> ().distanced < 0.6f) {
							istwoCheck = true;
							CdObj.Add (Totalcontrol.Obj_long1 [a].gameObject);
						} else {
							break;
						}
					} else {
						break;
					}
				}
				// Picks the name for the forward scan the same way, from the ball ahead. When id
				// is 0 and this is Caidan(Clone), the name left by the backward scan carries over.
				if (Totalcontrol.Obj_long1 [id].gameObject.name == "Caidan(Clone)") {
					if (id > 0) {
						if (Totalcontrol.Obj_long1 [id - 1].gameObject.name != "Push(Clone)" && Totalcontrol.Obj_long1 [id - 1].GetComponent<SpriteBall> ().isRunBack == false) {
							matchName = Totalcontrol.Obj_long1 [id - 1].gameObject.name;
						} else {
							matchName = Totalcontrol.Obj_long1 [id].gameObject.name;
						}
					}
				} else {
					matchName = Totalcontrol.Obj_long1 [id].gameObject.name;
				}
				// Scans ahead under the same 0.6 rule. Matches found ahead do not set istwoCheck.
				for (int a = id - 1; a >= 0; a--) {
					if (Totalcontrol.Obj_long1 [a].gameObject.name == matchName) {
						if (Totalcontrol.Obj_long1 [a].GetComponent<SpriteBall> ().distanced - Totalcontrol.Obj_long1 [(a + 1)].GetComponent<SpriteBall> ().distanced < 0.6f) {
							CdObj.Add (Totalcontrol.Obj_long1 [a].gameObject);
						} else {
							break;
						}
					} else if (Totalcontrol.Obj_long1 [a].gameObject.name == "Caidan(Clone)") {
						if (a > 0) {
							matchName = Totalcontrol.Obj_long1 [a - 1].gameObject.name;
						}
						if (Totalcontrol.Obj_long1 [a].GetComponent<SpriteBall> ().distanced - Totalcontrol.Obj_long1 [(a + 1)].GetComponent<SpriteBall> ().distanced < 0.6f) {
							CdObj.Add (Totalcontrol.Obj_long1 [a].gameObject);
						} else {
							break;
						}
					} else {
						break;
					}
				}
				// ZhaDan(Clone) replaces the match with itself plus up to two balls on each side,
				// stopping at a Push(Clone) or a running-back ball; setting i to 5 ends each side.
				if (gameObject.name == "ZhaDan(Clone)") {
					CdObj.Clear ();
					CdObj.Add (this.gameObject);
					for (int i = 1; i < 3; i++) {
						if (id <= Totalcontrol.Obj_long1.Length) {
							if (Totalcontrol.Obj_long1 [id + i].name != "Push(Clone)" && (!Totalcontrol.Obj_long1 [id + i - 1].GetComponent<SpriteBall> ().isRunBack)) {
								CdObj.Add (Totalcontrol.Obj_long1 [id + i].gameObject);
							} else {
								i = 5;
							}
						}
					}
					for (int i = 1; i < 3; i++) {
						if ((id - i) >= 0) {
							if (Totalcontrol.Obj_long1 [id - i].name != "Push(Clone)" && (Totalcontrol.Obj_long1 [id - i].GetComponent<SpriteBall> ().isRunBack == false)) {
								CdObj.Add (Totalcontrol.Obj_long1 [id - i].gameObject);
							} else {
								i = 5;
							}
						}
					}
				}





				// At least two collected balls are needed. A normal ball then adds itself, so two
				// matches remove three balls; ZhaDan(Clone) is already in the list.
				if (CdObj.Count > 1 && istwoCheck) {
					if (gameObject.name != "ZhaDan(Clone)") {
						Totalcontrol.Instance.PlayAudioDesTroy ();
						CdObj.Add (gameObject);
					}
					if (Totalcontrol.ConBosCount > 0) {
						ShowConbos ();
					}
								
					// Scores assume the removed balls hold consecutive ids starting at the lowest
					// one. They get 10, 20, 30 and so on, so three balls are worth 60 in total.
					int MinId = CdObj [0].GetComponent<SpriteBall> ().id;
					for (int a = 0; a < CdObj.Count; a++) {
						if (MinId > CdObj [a].GetComponent<SpriteBall> ().id) {
							MinId = CdObj [a].GetComponent<SpriteBall> ().id;
						}
					}
					for (int a = 0; a < CdObj.Count; a++) {
						Totalcontrol.ListObjLong1 [a + MinId].GetComponent<SpriteBall> ().ShowScore (10 * (a + 1));
					}
					CreateBalls.LastDis = Totalcontrol.ListObjLong1 [CdObj.Count - 1 + MinId].GetComponent<SpriteBall> ().distanced;
					// Other balls leave the list and are flagged dead; this ball is flagged and
					// passed to RefreshLong1 instead.
					CdObj.Remove (gameObject);
					foreach (GameObject go in CdObj) {
						Totalcontrol.ListObjLong1.Remove (go);
						go.GetComponent<SpriteBall> ().isDie = true;
					}
					isDie = true;
					Totalcontrol.RefreshLong1 (gameObject);
				}

				// Connections are rechecked whether or not anything was removed.
				Totalcontrol.CheckConnect1 ();
				if (CdObj.Count > 1 && istwoCheck) {
					isDie = true;
				}
            }
			// After 1.5 s the visual snaps back onto the ball. A ball still alive at game over
			// dies here.
			yield return new WaitForSeconds (1.5f);
			MyselfObj.transform.localPosition = Vector3.zero;
			if (Totalcontrol.isGameOver) {
				isDie = true;
			}
		}


		IEnumerator Eliminate2()
		{
			// Same matching pass as Eliminate1 against chain 2's collections.
			isEmite = false;
			if (!isCheckEmi) {              
				yield return new WaitForSeconds(0.13f);
			}else{
				yield return new WaitForSeconds(0.05f);
			}
			Totalcontrol.CheckConnect2 ();
			MyselfObj.transform.parent = transform;
			if (id > 0) {
				if (!isRunBack)
				{
					if (Totalcontrol.Obj_long2[id-1].gameObject.name != "Push(Clone)") {
						if (Totalcontrol.Obj_long2[id - 1].GetComponent<SpriteBall>().isRunBack)
						{
							if (Totalcontrol.Obj_long2[id-1].gameObject.name != this.gameObject.name) {
								isEmite = true;
							}
						}else{
							isEmite = true;
						}
					} else {
						isEmite =  true;
						
					}
				}
				else
				{
					if (Totalcontrol.Obj_long2[id+1].gameObject.name != this.gameObject.name)
					{
						isEmite = true;
					}
					
				}
			}else{
				isEmite = true;
			}
			if (isEmite)
			{
				isCheckEmi = false;
				CdObj.Clear ();
				string matchName;
				if (Totalcontrol.Obj_long2 [id].gameObject.name == "Caidan(Clone)") {
					if (Totalcontrol.Obj_long2 [id + 1].gameObject.name != "Push(Clone)" && Totalcontrol.Obj_long2 [id].GetComponent<SpriteBall> ().isRunBack == false) {
						matchName = Totalcontrol.Obj_long2 [id + 1].gameObject.name;
					} else {
						matchName = Totalcontrol.Obj_long2 [id].gameObject.name;
					}
				} else {
					matchName = Totalcontrol.Obj_long2 [id].gameObject.name;
				}
				for (int a = id + 1; a < Totalcontrol.Obj_long2.Length - 1; a++) {
					if (Totalcontrol.Obj_long2 [a].gameObject.name == matchName) {
						if (Totalcontrol.Obj_long2 [(a - 1)].GetComponent<SpriteBall> ().distanced - Totalcontrol.Obj_long2 [a].GetComponent<SpriteBall> ().distanced < 0.6f) {
							istwoCheck = true;
							CdObj.Add (Totalcontrol.Obj_long2 [a].gameObject);
						} else {
							break;
						}
					} else if (Totalcontrol.Obj_long2 [a].gameObject.name == "Caidan(Clone)") {
						if (Totalcontrol.Obj_long2 [a + 1].gameObject.name != "Push(Clone)") {
							matchName = Totalcontrol.Obj_long2 [a + 1].gameObject.name;
						}
						if (Totalcontrol.Obj_long2 [(a - 1)].GetComponent<SpriteBall> ().distanced - Totalcontrol.Obj_long2 [a].GetComponent<SpriteBall> ().distanced < 0.6f) {
							istwoCheck = true;
							CdObj.Add (Totalcontrol.Obj_long2 [a].gameObject);
						} else {
							break;
						}
					} else {
						break;
					}
				}
				if (Totalcontrol.Obj_long2 [id].gameObject.name == "Caidan(Clone)") {
					if (id > 0) {
						if (Totalcontrol.Obj_long2 [id - 1].gameObject.name != "Push(Clone)" && Totalcontrol.Obj_long2 [id - 1].GetComponent<SpriteBall> ().isRunBack == false) {
							matchName = Totalcontrol.Obj_long2 [id - 1].gameObject.name;
						} else {
							matchName = Totalcontrol.Obj_long2 [id].gameObject.name;
						}
					}
				} else {
					matchName = Totalcontrol.Obj_long2 [id].gameObject.name;
				}
				for (int a = id - 1; a >= 0; a--) {
					if (Totalcontrol.Obj_long2 [a].gameObject.name == matchName) {
						if (Totalcontrol.Obj_long2 [a].GetComponent<SpriteBall> ().distanced - Totalcontrol.Obj_long2 [(a + 1)].GetComponent<SpriteBall> ().distanced < 0.6f) {
							CdObj.Add (Totalcontrol.Obj_long2 [a].gameObject);
						} else {
							break;
						}
					} else if (Totalcontrol.Obj_long2 [a].gameObject.name == "Caidan(Clone)") {
						if (a > 0) {
							matchName = Totalcontrol.Obj_long2 [a - 1].gameObject.name;
						}
						if (Totalcontrol.Obj_long2 [a].GetComponent<SpriteBall> ().distanced - Totalcontrol.Obj_long2 [(a + 1)].GetComponent<SpriteBall> ().distanced < 0.6f) {
							CdObj.Add (Totalcontrol.Obj_long2 [a].gameObject);
						} else {
							break;
						}
					} else {
						break;
					}
				}
				if (gameObject.name == "ZhaDan(Clone)") {
					CdObj.Clear ();
					CdObj.Add (this.gameObject);
					for (int i = 1; i < 3; i++) {
						if (id <= Totalcontrol.Obj_long2.Length) {
							if (Totalcontrol.Obj_long2 [id + i].name != "Push(Clone)" && (!Totalcontrol.Obj_long2 [id + i - 1].GetComponent<SpriteBall> ().isRunBack)) {
								CdObj.Add (Totalcontrol.Obj_long2 [id + i].gameObject);
							} else {
								i = 5;
							}
						}
					}
					for (int i = 1; i < 3; i++) {
						if ((id - i) >= 0) {
							if (Totalcontrol.Obj_long2 [id - i].name != "Push(Clone)" && (Totalcontrol.Obj_long2 [id - i].GetComponent<SpriteBall> ().isRunBack == false)) {
								CdObj.Add (Totalcontrol.Obj_long2 [id - i].gameObject);
							} else {
								i = 5;
							}
						}
					}
				}
				
				
				
				
				
				if (CdObj.Count > 1 && istwoCheck) {
					if (gameObject.name != "ZhaDan(Clone)") {
						Totalcontrol.Instance.PlayAudioDesTroy ();
						CdObj.Add (gameObject);
					}
					if (Totalcontrol.ConBosCount > 0) {
						ShowConbos ();
					}
					
					int MinId = CdObj [0].GetComponent<SpriteBall> ().id;
					for (int a = 0; a < CdObj.Count; a++) {
						if (MinId > CdObj [a].GetComponent<SpriteBall> ().id) {
							MinId = CdObj [a].GetComponent<SpriteBall> ().id;
						}
					}
					for (int a = 0; a < CdObj.Count; a++) {
						Totalcontrol.ListObjLong2 [a + MinId].GetComponent<SpriteBall> ().ShowScore (10 * (a + 1));
					}
					CreateBalls.LastDis = Totalcontrol.ListObjLong2 [CdObj.Count - 1 + MinId].GetComponent<SpriteBall> ().distanced;
					CdObj.Remove (gameObject);
					foreach (GameObject go in CdObj) {
						Totalcontrol.ListObjLong2.Remove (go);
						go.GetComponent<SpriteBall> ().isDie = true;
					}
					isDie = true;
					Totalcontrol.RefreshLong2 (gameObject);
				}
				
				Totalcontrol.CheckConnect2 ();
				if (CdObj.Count > 1 && istwoCheck) {
					isDie = true;
				}
			}
			yield return new WaitForSeconds (1.5f);
			MyselfObj.transform.localPosition = Vector3.zero;
			if (Totalcontrol.isGameOver) {
				isDie = true;
			}
		}


		/// <summary>
		/// Shows the score.显示在专
		/// </summary>
		/// <param name="score">Score.</param>
		internal void  ShowScore(int score)
		{
			// Loads the score prefab from Resources on each call, shows the value one unit above
			// the ball, and adds it to GameScore.
			UnityEngine.Object obj = Resources.Load("Other/ScorePartic") as UnityEngine.GameObject;
			GameObject score1 = (GameObject)Instantiate(obj);
			score1.GetComponent<tk2dTextMesh>().text = score + "";
			score1.transform.position = transform.position + Vector3.up;
            Totalcontrol.GameScore+=score;
		}

		/// <summary>
		/// Shows the conbos.
		/// </summary>
		void ShowConbos()
		{
			// The combo bonus is 200 for the first combo, 500 for the second and 900 from the
			// third on. It is only called with a count above 0.
			int combos = 0;
			if (Totalcontrol.ConBosCount == 1) {
				Totalcontrol.Instance.PlayAudioCombos1 ();
				combos = 200;
			}
			if (Totalcontrol.ConBosCount == 2) {
				Totalcontrol.Instance.PlayAudioCombos2 ();
				combos = 500;
			}
			if (Totalcontrol.ConBosCount >= 3) {
				Totalcontrol.Instance.PlayAudioCombos3 ();
				combos = 900;
			}
			UnityEngine.Object obj = Resources.Load ("Other/ConBonsScorePartic") as UnityEngine.GameObject;
			GameObject bonScore = (GameObject)Instantiate (obj);
			// Two bonus displays are spawned, one at the origin and one at z -2, each given the
			// combo count and bonus.
			UnityEngine.Object obj1 = Resources.Load ("Other/ConBonsScorePartic1") as UnityEngine.GameObject;
			GameObject bonScore1 = (GameObject)Instantiate (obj1);
			bonScore.GetComponent<ConBosScore> ().ComBosNum = Totalcontrol.ConBosCount;
			bonScore.GetComponent<ConBosScore> ().ComBosScore = combos;
			bonScore.transform.position = Vector3.zero;
			bonScore1.GetComponent<ConBosScore1> ().ComBosNum = Totalcontrol.ConBosCount;
			bonScore1.GetComponent<ConBosScore1> ().ComBosScore = combos;
			bonScore1.transform.position = new Vector3 (0, 0, -2);
            
			Totalcontrol.GameScore += combos;
		}

		/// <summary>
		/// 小球的后退.
		/// </summary>
		internal void BackwardRun1()
		{
			// Collects this ball and the unbroken run ahead of it, stopping at a Push(Clone) or a
			// ball already running back, and sets all of them to Backward.
			backBalls.Clear ();
			backBalls.Add (this);
			for (int a = id-1; a > -1; a--) {
				if (Totalcontrol.Obj_long1[a].gameObject.name == "Push(Clone)") {
					a = -1;
				} else {
					SpriteBall balls1 = Totalcontrol.Obj_long1 [a].GetComponent<SpriteBall> ();
					if (balls1.isRunBack) {
						a = -1;
					} else {
						backBalls.Add (balls1);
					}
				}

			}
			for (int a = backBalls.Count-1; a >=0; a--) {
				backBalls[a].state = BunState.Backward;
				// Only this ball's istwoCheck is cleared, so its pending elimination removes
				// nothing.
				istwoCheck = false;
			}


		}

		/// <summary>
		/// Chain 2 counterpart of BackwardRun1.
		/// </summary>
		internal void BackwardRun2()
		{
			backBalls.Clear ();
			backBalls.Add (this);
			for (int a = id-1; a > -1; a--) {
				if (Totalcontrol.Obj_long2[a].gameObject.name == "Push(Clone)") {
					a = -1;
				} else {
					SpriteBall balls1 = Totalcontrol.Obj_long2 [a].GetComponent<SpriteBall> ();
					if (balls1.isRunBack) {
						a = -1;
					} else {
						backBalls.Add (balls1);
					}
				}
				
			}
			for (int a = backBalls.Count-1; a >=0; a--) {
				backBalls[a].state = BunState.Backward;
				istwoCheck = false;
			}
			
			
		}

		/// <summary>
		/// 当上面的小球消失后下面的球要进入执行状态
		/// </summary>
		void Executed1()
		{
			// Freezes every other ball in chain 1 in Execute and flags push entries with isExe.
			// Names come from ListObjLong1 and components from Obj_long1 at the same index.
			for (int a = Totalcontrol.Obj_long1.Length - 1; a > -1; a--) {
				if (Totalcontrol.ListObjLong1 [a].gameObject.name != "Push(Clone)") {
					SpriteBall otherball = Totalcontrol.Obj_long1 [a].GetComponent<SpriteBall> ();
					if (a != id) {
						otherball.state = BunState.Execute;
					}
				} else {
					Totalcontrol.Obj_long1 [a].GetComponent<PushBall> ().isExe = true;
				}
			}
		}

		void Executed2()
		{
			// Chain 2 counterpart of Executed1.
			for (int a = Totalcontrol.Obj_long2.Length - 1; a > -1; a--) {
				if (Totalcontrol.ListObjLong2 [a].gameObject.name != "Push(Clone)") {
					SpriteBall otherball = Totalcontrol.Obj_long2 [a].GetComponent<SpriteBall> ();
					if (a != id) {
						otherball.state = BunState.Execute;
					}
				} else {
					Totalcontrol.Obj_long2 [a].GetComponent<PushBall> ().isExe = true;
				}
			}
		}

}
