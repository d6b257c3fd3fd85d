/*
 * Drives the player-controlled character from stick input and runs a few scripted movement and
 * social sequences. PlayerControl reads the left stick into AimX/AimY and the second stick into
 * SecondAimX/SecondAimY, then takes exactly one branch: riding a mobile chosen by mobileNo,
 * straddling another character, the zombie case (type 50 or above), or ordinary walking, which
 * turns, sets animator parameters and moves through the transform or the CharacterController.
 * While isSki is set, PlayerControl returns right after reading input and FixedUpdate turns those
 * same stick values into forces on skiRb. The coroutines tobibako, GetEmail and LoveYou set freeze
 * on the characters involved and clear it when they finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Moves the skiing player on the physics step from the AimX/AimY values that PlayerControl
        /// last stored. The character is pinned to its parent, and steering and thrust are applied
        /// to transform.root and skiRb. Inside FixedUpdate, Unity's Time.deltaTime equals
        /// Time.fixedDeltaTime, so both time factors below are the fixed step.
        /// </summary>
        void FixedUpdate()
        {
            // Runs only for the player while skiing, unfrozen, alive and with a ski rigidbody
            // assigned; every other character skips the method entirely.
            if (CharNo == playerNo && isSki && !freeze && skiRb != null && !isDead)
            {
                // Clearing angular velocity each step stops collisions from spinning the body, so
                // heading comes only from the root rotation Lerp below.
                skiRb.angularVelocity = Vector3.zero;
                // Resetting the local pose every step keeps this transform at its parent's origin
                // and orientation, so any drift is cleared and the character rides exactly where
                // the root is.
                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;
                // Jumping and the flying animation are forced off for as long as skiing lasts.
                isJump = false;
                if (anim != null)
                {
                    anim.SetInteger("FlyMove", 0);
                }

                // Steering and thrust are applied only while the left stick is off center; with no
                // input the body keeps whatever velocity physics gives it.
                if (AimX != 0f || AimY != 0f)
                {
                    // Camera-relative direction: stick X maps to the camera's right and stick Y to
                    // its forward, so "up" on the stick always means away from the camera.
                    Vector3 v = cameraTransform.right * AimX + cameraTransform.forward * AimY;
                    var rot = Quaternion.LookRotation(v);
                    // Only the yaw of the look rotation is kept, so the root never pitches or
                    // rolls. A factor of 10·dt at a 0.02 s step closes 20% of the remaining angle
                    // per step.
                    transform.root.rotation = Quaternion.Lerp(transform.root.rotation, Quaternion.Euler(0, rot.eulerAngles.y, 0), 10 * Time.deltaTime);
                    // Speed grows with the squared stick magnitude: (0.5, 0.5) gives 0.5·3.5 =
                    // 1.75, and (0.9, 0) gives about 2.84.
                    speed = (AimX * AimX + AimY * AimY) * 3.5f;
                    // Values from 3 up snap to 3.5. For example, 0.95² · 3.5 ≈ 3.16 becomes 3.5,
                    // and a full diagonal (1, 1) gives 7, which is also capped at 3.5.
                    if (speed >= 3f)
                    {
                        speed = 3.5f;
                    }
                    // Thrust is five times stronger below 5 m/s. At speed 3.5 and a 0.02 s step,
                    // that is a velocity change of 3.5·20·0.02 = 1.4 per step, falling to 0.28
                    // once the body is at 5 m/s or faster.
                    if (skiRb.velocity.magnitude < 5f)
                    {
                        skiRb.AddForce(transform.root.forward * speed * 20f * Time.fixedDeltaTime, ForceMode.VelocityChange);
                    }
                    else
                    {
                        skiRb.AddForce(transform.root.forward * speed * 4f * Time.fixedDeltaTime, ForceMode.VelocityChange);
                    }
                }
            }
        }

        #region 操作
        /// <summary>
        /// Gate checks run first, then both sticks are read, then one movement branch runs and
        /// returns. The branches are checked in order: skiing, mobile, straddling, zombie, normal
        /// walking. The per-frame motion is scaled by Time.deltaTime.
        /// </summary>
        void PlayerControl()//操作（キーボード、ゲームパッド）
        {
            //主人公でないなら
            if (CharNo != playerNo) return;

            // Any return before the stick reads leaves AimX, AimY and the second stick at the
            // values from the last frame that reached them.
            if (Main.Auto) return;//オートの時は対象外
            if (wait || sleep || freeze || isCommunicate) return;//トイレ、睡眠、停止、会話中の時
            if (Main.isGameOver) return;//ゲームオーバー

            //左スティック
            AimX = main.joystickLx();//キーボードまたはゲームパッドX
            // These fields are shared state: FixedUpdate reads AimX/AimY for skiing, and tobibako
            // resets them to zero.
            AimY = main.joystickLy();//キーボードまたはゲームパッドY

            //右スティック
            if (Main.axis == 0)//通常時
            {
                // Main.axis selects which physical axes feed the second stick. Mode 0 uses the
                // right stick pair, mode 1 takes X from axis 3 and Y from the right stick's X, and
                // any other value takes X from axis 3 and Y from the right stick's Y.
                SecondAimX = main.joystickRx();//キーボードまたはゲームパッドX
                SecondAimY = main.joystickRy();//キーボードまたはゲームパッドY
            }
            else if (Main.axis == 1)//飛行機
            {
                SecondAimX = main.joystickAxis3();//キーボードまたはゲームパッドX
                SecondAimY = main.joystickRx();//キーボードまたはゲームパッドY
            }
            else//箒＆UFO
            {
                SecondAimX = main.joystickAxis3();//キーボードまたはゲームパッドX
                SecondAimY = main.joystickRy();//キーボードまたはゲームパッドY
            }


            // The on-screen right joystick fills in only when the hardware axis reads exactly
            // zero. Unity's object truthiness makes this false when _joystickR is unassigned or
            // destroyed, and each axis falls back on its own.
            if (SecondAimX == 0f && main._joystickR)
            {
                SecondAimX = main._joystickR.Position.x;
            }

            if (SecondAimY == 0f && main._joystickR)
            {
                SecondAimY = main._joystickR.Position.y;
            }

            // Skiing motion is handled entirely in FixedUpdate, so nothing below may move or
            // animate the skier.
            if (isSki) return;


            #region MOBILE
            // While riding a mobile, mobileNo selects the speed cap, the ground rules and which
            // wheel or part transforms spin. The branch always ends with a return, so none of the
            // walking logic runs.
            if (isMobile)
            {
                // The rider's walk animation is stopped every frame. The sit flags are cleared
                // only for mobileNo below 3, so higher numbers keep whatever sitting pose they
                // set.
                anim.SetFloat("speed", 0f);
                if (mobileNo < 3)
                {
                    anim.SetBool("SitDown", false);
                    anim.SetBool("SitDown2", false);
                }
                anim.SetBool("Crouch", false);

                // In VR mode the second stick turns the vehicle at cameraRotateSpeed degrees per
                // second, in addition to any turning by the left stick below.
                if (Main.VrMode == 1 && SecondAimX != 0f)
                {
                    if (SecondAimX > 0f)//目標オブジェクトが右側にあったら
                    {
                        Mobile.transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime);
                    }
                    if (SecondAimX < 0f)//目標オブジェクトが左側にあったら
                    {
                        Mobile.transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime);
                    }
                }

                if (AimX != 0f || AimY != 0f)
                {
                    if (Main.VrMode == 1)
                    {
                        // In VR, only the forward axis produces speed, and the left stick turns
                        // the vehicle only when its sideways part dominates. For example, (0.8,
                        // 0.3) gives speed 0.27 and turns right because 0.09 < 0.64.
                        speed = AimY * AimY * 3f;
                        if (AimY * AimY < AimX * AimX)
                        {
                            if (AimX > 0f)//目標オブジェクトが右側にあったら
                            {
                                Mobile.transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime);
                            }
                            if (AimX < 0f)//目標オブジェクトが左側にあったら
                            {
                                Mobile.transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime);
                            }
                        }
                    }
                    else if (!main.Environment.Fps)
                    {
                        // Outside VR and first-person view, the vehicle eases toward the
                        // camera-relative stick direction at 10·dt per frame. In first-person view
                        // (without VR), the left stick does not steer here.
                        input = cameraTransform.right * AimX + cameraTransform.forward * AimY;
                        var rot = Quaternion.LookRotation(input);
                        Mobile.transform.rotation = Quaternion.Lerp(Mobile.transform.rotation, Quaternion.Euler(0, rot.eulerAngles.y, 0), 10 * Time.deltaTime);
                    }
                }

                // Speed builds up instead of being set: input adds 4·dt times the squared
                // magnitude, and then 2·dt is taken off toward zero. At full stick and 60 fps the
                // net gain is about 0.067 − 0.033 = 0.033 per frame, about 2 per second.
                speed += (AimX * AimX + AimY * AimY) * Time.deltaTime * 4f;
                if (speed > 0f)
                {
                    speed -= Time.deltaTime * 2f;
                }
                if (speed < 0f)
                {
                    speed += Time.deltaTime * 2f;
                }

                // Per-vehicle top speeds: mobileNo 0 caps at 3.5, 1 and 2 at 5, 3 at 6 and 4 at 4.
                // Other numbers are uncapped.
                if (mobileNo == 0)
                {
                    if (speed >= 3.5f)
                    {
                        speed = 3.5f;
                    }
                }

                if (mobileNo == 1)
                {
                    if (speed >= 5f)
                    {
                        speed = 5f;
                    }
                }

                if (mobileNo == 2)
                {
                    if (speed >= 5f)
                    {
                        speed = 5f;
                    }
                }

                if (mobileNo == 3)
                {
                    if (speed >= 6f)
                    {
                        speed = 6f;
                    }
                }
                if (mobileNo == 4)
                {
                    if (speed >= 4f)
                    {
                        speed = 4f;
                    }
                }

                // Holding back in first-person view shrinks speed by 10% every frame, so the
                // vehicle coasts to a stop instead of reversing.
                if (main.Environment.Fps && AimY < 0f)
                {
                    speed *= 0.9f;
                }

                //地面高さ
                if (mobileNo == 2)
                {
                    // For mobileNo 2, once this character reaches z = −210 or beyond, the
                    // controller is put back to z = −210.3, just past the limit, so it can never
                    // advance further along +z.
                    if (transform.position.z >= -210f)
                    {
                        MobileCC.transform.position = new Vector3(MobileCC.transform.position.x, MobileCC.transform.position.y, -210.3f);
                    }
                }
                if (mobileNo == 2)
                {
                    // The two comparisons together mean "not equal": whenever height differs from
                    // −0.514, the controller is snapped back to that fixed height.
                    if (transform.position.y > -0.514f || transform.position.y < -0.514f)
                    {
                        MobileCC.transform.position = new Vector3(MobileCC.transform.position.x, -0.514f, MobileCC.transform.position.z);
                    }
                }

                // && binds tighter than ||, so this reads as mobileNo ≤ 1, or mobileNo 2 while z <
                // −210. The forward move is 2·speed, so speed 5 covers 10 units per second.
                if (mobileNo <= 1 || mobileNo == 2 && transform.position.z < -210f)
                {
                    MobileCC.Move(transform.forward * 2f * speed * Time.deltaTime);
                }

                if (mobileNo == 3)
                {
                    MobileCC.Move(transform.forward * 2f * speed * Time.deltaTime);
                }

                if (mobileNo == 4)
                {
                    // bikeAngle advances 3 units per second and wraps at 360 so it stays in the
                    // range [0, 360).
                    bikeAngle += Time.deltaTime * 3f;
                    if (bikeAngle >= 360f) bikeAngle -= 360f;

                    //上昇
                    if (main.buttonRdown())//R2ボタン下
                    {
                        // With the button held, 5 units per second of climb are added to the
                        // forward move in the same Move call.
                        MobileCC.Move((transform.forward * 2f * speed + Vector3.up * 5f) * Time.deltaTime);
                    }
                    else
                    {
                        MobileCC.Move(transform.forward * 2f * speed * Time.deltaTime);
                    }
                    // Rotate with an axis and angle adds bikeAngle degrees on every call. The
                    // per-frame spin is therefore the accumulated angle itself, not a rate
                    // multiplied by deltaTime.
                    BikeZenrin.transform.Rotate(new Vector3(0f, 0f, 1f), bikeAngle);
                    BikeKourin.transform.Rotate(new Vector3(1f, 0f, 0f), bikeAngle);

                    // Pitch is reset to 0 each frame while yaw and roll are kept, so the body sits
                    // level whenever the tilt below is not applied.
                    Mobile.transform.rotation = Quaternion.Euler(0f, Mobile.transform.rotation.eulerAngles.y, Mobile.transform.rotation.eulerAngles.z);

                    if (AimY != 0f || AimX != 0)
                    {
                        MobileCC.Move(1.1f * Vector3.up * Time.deltaTime);//機体を浮かせる

                        //回転
                        if (AimX * AimX + AimY * AimY > 0.5f)
                        {
                            Mobile.transform.rotation = Quaternion.Euler(10f, Mobile.transform.rotation.eulerAngles.y, Mobile.transform.rotation.eulerAngles.z);
                        }
                        else
                        {
                            Mobile.transform.rotation = Quaternion.Euler(8f, Mobile.transform.rotation.eulerAngles.y, Mobile.transform.rotation.eulerAngles.z);
                        }
                    }
                }

                // The wheels turn at 600·speed degrees per second, so at speed 3.5 they spin 2100
                // degrees per second. The pedal turns only for mobileNo 0, and only while the
                // stick is held.
                if (mobileNo <= 1)
                {
                    bikeAngle += Time.deltaTime * speed;
                    if (bikeAngle >= 360f) bikeAngle -= 360f;

                    BikeZenrin.transform.Rotate(new Vector3(0f, 0f, 600f * speed * Time.deltaTime));
                    BikeKourin.transform.Rotate(new Vector3(0f, 0f, 600f * speed * Time.deltaTime));
                    if (mobileNo == 0)
                    {
                        if (AimX != 0f || AimY != 0f)
                        {
                            BikePedal.transform.Rotate(new Vector3(0f, 0f, cameraRotateSpeed * speed * Time.deltaTime));
                        }
                    }
                }

                // For mobileNo 3, all four wheel transforms spin about their local X axis at the
                // same 600·speed rate.
                if (mobileNo == 3)
                {
                    bikeAngle += Time.deltaTime * speed;
                    if (bikeAngle >= 360f) bikeAngle -= 360f;

                    CarZenrinL.transform.Rotate(new Vector3(600f * speed * Time.deltaTime, 0f, 0f));
                    CarZenrinR.transform.Rotate(new Vector3(600f * speed * Time.deltaTime, 0f, 0f));
                    CarKourinL.transform.Rotate(new Vector3(600f * speed * Time.deltaTime, 0f, 0f));
                    CarKourinR.transform.Rotate(new Vector3(600f * speed * Time.deltaTime, 0f, 0f));
                }

                // Ends the mobile branch so the straddle, zombie and walking code never touches a
                // riding character.
                return;
            }
            #endregion（MOBILE）


            // isStraddle holds the index of the character being ridden, and −1 means none. The
            // player and the ridden character turn together to face the camera-relative stick
            // direction, and the ridden one plays the crouch walk at the player's speed.
            if (isStraddle != -1)
            {
                speed = (AimX * AimX + AimY * AimY) * 3f;
                //プレイヤーが動いたら
                if (AimX != 0f || AimY != 0f)
                {
                    input = cameraTransform.right * AimX + cameraTransform.forward * AimY;
                    var rot = Quaternion.LookRotation(input);
                    transform.rotation = Quaternion.Euler(0, rot.eulerAngles.y, 0);
                    Main.Characters[isStraddle].transform.rotation = Quaternion.Euler(0, rot.eulerAngles.y, 0);

                    Main.Characters[isStraddle].anim.SetBool("Crouch", true);
                    Main.Characters[isStraddle].anim.SetFloat("speed", speed);
                    Main.Characters[isStraddle].anim.SetFloat("AnimSpeed", 1f);

                    // The player is held in the Seiza pose with zero blend time on every moving
                    // frame.
                    anim.CrossFade("Seiza", 0f);
                    if (controller.enabled)
                    {
                        // Adding Vector3.down unscaled by deltaTime pushes the controller one full
                        // unit down per call, keeping it pressed to the ground. With the
                        // controller disabled, the transform moves with no downward term.
                        controller.Move(transform.forward * speed * Time.deltaTime + Vector3.down);
                    }
                    else
                    {
                        transform.position += transform.forward * speed * Time.deltaTime;
                    }
                }
                else
                {
                    // With no stick input, the ridden character's animation playback is paused
                    // instead of being reset.
                    Main.Characters[isStraddle].anim.SetFloat("AnimSpeed", 0f);
                }
                return;
            }

            //ゾンビ
            if (type >= 50)
            {
                // These parameters reset the zombie to its idle pose every frame; the walking flag
                // is switched on below only while there is stick input.
                anim.SetFloat("speed", 0f);
                anim.SetBool("SitDown", false);
                anim.SetBool("SitDown2", false);
                anim.SetBool("Crouch", false);
                anim.SetBool("Zombie", true);
                anim.SetBool("ZomWalk", false);

                if (Main.VrMode == 1 && SecondAimX != 0f)
                {
                    if (SecondAimX > 0f)//目標オブジェクトが右側にあったら
                    {
                        transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime);
                    }
                    if (SecondAimX < 0f)//目標オブジェクトが左側にあったら
                    {
                        transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime);
                    }
                }


                // The squared stick magnitude times 3 gives full stick a speed of 3, and half
                // stick on one axis a speed of 0.75.
                speed = (AimX * AimX + AimY * AimY) * 3f;
                if (AimX != 0f || AimY != 0f)
                {
                    anim.SetFloat("speed", 0f);
                    anim.SetBool("SitDown", false);
                    anim.SetBool("SitDown2", false);
                    anim.SetBool("Crouch", false);
                    anim.SetBool("Zombie", true);
                    anim.SetBool("ZomWalk", true);

                    if (Main.VrMode == 1)
                    {
                        speed = AimY * AimY * 3f;
                        if (AimY * AimY < AimX * AimX)
                        {
                            if (AimX > 0f)//目標オブジェクトが右側にあったら
                            {
                                transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime);
                            }
                            if (AimX < 0f)//目標オブジェクトが左側にあったら
                            {
                                transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime);
                            }
                        }
                    }
                    else
                    {
                        speed = (AimX * AimX + AimY * AimY) * 3f;
                        if (!main.Environment.Fps)
                        {
                            input = cameraTransform.right * AimX + cameraTransform.forward * AimY;
                            var rot = Quaternion.LookRotation(input);
                            // A yaw of exactly 0 leaves the rotation unchanged. For example,
                            // pushing straight forward with the camera facing world +Z produces
                            // yaw 0, so the zombie keeps its previous heading.
                            if (rot.eulerAngles.y != 0f)
                            {
                                transform.rotation = Quaternion.Euler(0f, rot.eulerAngles.y, 0f);
                            }
                        }
                        else
                        {
                            // In first-person view, the second stick turns the zombie and the left
                            // stick only moves it along its facing.
                            if (SecondAimX > 0f)//目標オブジェクトが右側にあったら
                            {
                                transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime);
                            }
                            if (SecondAimX < 0f)//目標オブジェクトが左側にあったら
                            {
                                transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime);
                            }
                        }
                    }

                    // Speed is built from squares and is never negative, so backward movement
                    // needs an explicit −speed. AimY = −1 gives speed 3 and a move of −3 units per
                    // second along the facing.
                    if (main.Environment.Fps && AimY < 0f)
                    {
                        if (controller.enabled)
                        {
                            controller.Move(transform.forward * -speed * Time.deltaTime + Vector3.down);
                        }
                        else
                        {
                            transform.position += transform.forward * -speed * Time.deltaTime;
                        }
                    }
                    else if (controller.enabled)
                    {
                        controller.Move(transform.forward * speed * Time.deltaTime + Vector3.down);
                    }
                    else
                    {
                        transform.position += transform.forward * speed * Time.deltaTime;
                    }
                }
                return;
            }


            //ゾンビでない

            //動けない
            bool canMove = true;
            // While any of these animation or transition checks is true, canMove is false. Stick
            // input is then ignored and the character falls into the stop branch below.
            if (
                isAnime("Greet") || isAnime("Greet2") ||
                isAnime("APPREHENDED") || isAnime("Surprised") || isAnime("damage") ||

                isAnimeTransit("SitDown -> idle") ||
                isAnimeTransit("SitDown2 -> idle") ||
                isAnimeTransit("idle -> SitDown2") ||
                isAnimeTransit("idle -> SitDown")
                )
            {
                canMove = false;
            }

            //プレイヤーが動けるなら
            if (canMove)
            {
                // VR turning with the second stick is allowed only when the character can move; it
                // applies even without left-stick input.
                if (Main.VrMode == 1 && SecondAimX != 0f)
                {
                    if (SecondAimX > 0f)//目標オブジェクトが右側にあったら
                    {
                        transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime);
                    }
                    if (SecondAimX < 0f)//目標オブジェクトが左側にあったら
                    {
                        transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime);
                    }
                }
            }

            //プレイヤーが動いたら
            if (canMove && (AimX != 0f || AimY != 0f))
            {
                // Moving out of a seat releases it: every FreeSeats entry holding this character
                // is cleared, and the chained assignment also sets the matching sittingSeat entry
                // to −1.
                for (int i = 0; i < Main.FreeSeats.Length; i++)
                {
                    if (Main.FreeSeats[i] == CharNo)
                    {
                        Main.FreeSeats[i] = Main.sittingSeat[i] = -1;
                    }
                }

                // The café state, the order and the targeted index are reset, and any reserved
                // chair is freed, so the walking player leaves any café interaction.
                cafeState = 0;
                cafeOrder = string.Empty;
                cafeTargeted = -1;
                if (lastSittingChair != null)
                {
                    lastSittingChair.reserveNo = -1;
                }

                // A seated Seiza pose is cut straight to idle with zero blend time, and sitType is
                // reset.
                if (isAnime("Seiza"))
                {
                    sitType = 0;
                    anim.CrossFade("idle", 0f);
                }

                if (Main.VrMode == 1)
                {
                    // In VR, only the forward axis sets speed, and hunger above 90 cuts it by 30%.
                    // For example, AimY = 1 gives speed 3, or 2.1 when hungry.
                    speed = AimY * AimY * 3f;
                    if (hungry > 90f)
                    {
                        speed *= 0.7f;
                    }
                    if (AimY * AimY < AimX * AimX)
                    {
                        if (AimX > 0f)//目標オブジェクトが右側にあったら
                        {
                            transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime);
                        }
                        if (AimX < 0f)//目標オブジェクトが左側にあったら
                        {
                            transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime);
                        }
                    }
                }
                else
                {
                    // Outside VR, the squared magnitude sets speed with the same hunger penalty. A
                    // stick of (0.6, 0.8) gives 1·3 = 3, or 2.1 when hungry.
                    speed = (AimX * AimX + AimY * AimY) * 3f;
                    if (hungry > 90f)
                    {
                        speed *= 0.7f;
                    }

                    if (!main.Environment.Fps)
                    {
                        input = cameraTransform.right * AimX + cameraTransform.forward * AimY;
                        var rot = Quaternion.LookRotation(input);
                        transform.rotation = Quaternion.Euler(0f, rot.eulerAngles.y, 0f);
                    }
                    else
                    {
                        // In first-person view, a sideways-dominant stick turns the character at
                        // cameraRotateSpeed instead of strafing.
                        if (AimY * AimY < AimX * AimX)
                        {
                            if (AimX > 0f)//目標オブジェクトが右側にあったら
                            {
                                transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime);
                            }
                            if (AimX < 0f)//目標オブジェクトが左側にあったら
                            {
                                transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime);
                            }
                        }
                    }
                }

                // Leaving sleep or the bath restores hair and cap through setupHair. The flag is
                // cleared first, so this runs once per exit rather than every frame.
                if (isSleep)
                {
                    isSleep = false;
                    main.setupHair(CharNo, hairNo, rev, hairColor, eyeColor, megane, cosNo);//髪型、キャップ着用
                }

                if (isBath)
                {
                    isBath = false;
                    main.setupHair(CharNo, hairNo, rev, hairColor, eyeColor, megane, cosNo);//髪型、キャップ着用
                }

                anim.SetFloat("AnimSpeed", 1f);
                anim.SetBool("Bath", false);
                anim.SetBool("SitDown", false);
                anim.SetBool("SitDown2", false);
                anim.SetBool("Sleep", false);

                // While airborne, the aim and swim poses are dropped and crouching is cancelled.
                // Speed is multiplied by 3 with the item the existing comment marks as the
                // jetpack, or by 1.5 otherwise. upspeed is zeroed, so the vertical term in the
                // later Move is zero on this frame.
                if (isJump)
                {
                    anim.SetBool("Aim", false);
                    anim.SetBool("AimP", false);
                    anim.SetInteger("FlyMove", 3);
                    anim.SetFloat("speed", 0f);
                    anim.SetBool("Crouch", false);
                    anim.SetBool("Swim", false);
                    isCrouch = false;

                    if (isItemHave == 109 || isItemHave2 == 109)//ジェットパックの時
                    {
                        speed *= 3f;
                    }
                    else
                    {
                        speed *= 1.5f;
                    }
                    upspeed = 0f;
                }
                else
                {
                    // Item code 108, UZI and Revolver use the AimP pose, and every other aimable
                    // weapon uses Aim. Both flags are cleared when nothing aimable is held.
                    if (holdItem != null && isAimWeapon())
                    {
                        if (isItemHave == 108 || holdItem.name == "UZI" || holdItem.name == "Revolver")
                        {
                            anim.SetBool("Aim", false);
                            anim.SetBool("AimP", true);
                        }
                        else
                        {
                            anim.SetBool("AimP", false);
                            anim.SetBool("Aim", true);
                        }
                    }
                    else
                    {
                        anim.SetBool("Aim", false);
                        anim.SetBool("AimP", false);
                    }

                    // Crouching halves the speed before it reaches the animator, so full stick
                    // blends at 1.5 instead of 3.
                    if (isCrouch)
                    {
                        speed *= 0.5f;
                    }
                    anim.SetFloat("speed", speed);
                    anim.SetBool("Swim", false);
                }
            }
            else
            {
                // Reached when the stick is centered or canMove is false. Playback speed is zeroed
                // together with the blend speed, so the current pose holds still.
                speed = 0f;
                anim.SetFloat("AnimSpeed", 0f);
                anim.SetFloat("speed", 0f);
            }

            // In VR or first-person view, movement ignores the speed computed above: the character
            // moves AimY·3 along its facing, only when AimY dominates. For example, AimY = −0.5
            // moves 1.5 units per second backward; hunger, crouch and jump multipliers do not
            // apply.
            if (Main.VrMode == 1 || main.Environment.Fps)
            {
                if (AimY * AimY > AimX * AimX)
                {
                    if (agent.enabled)
                    {
                        transform.position += transform.forward * AimY * 3f * Time.deltaTime;
                    }
                    else
                    {
                        if (controller.enabled)
                        {
                            controller.Move(transform.forward * AimY * 3f * Time.deltaTime);
                        }
                    }
                }

                if (controller.enabled)
                {
                    // The vertical move from upspeed is applied separately, and only through an
                    // enabled controller.
                    controller.Move(Vector3.up * upspeed * Time.deltaTime);
                }
            }
            else
            {
                // In third-person view, movement is 1.5 times speed along the facing, so full
                // stick (speed 3) covers 4.5 units per second. The agent path writes the transform
                // directly; the controller path also adds upspeed.
                if (agent.enabled)
                {
                    if (main.Environment.Fps && AimY < 0f)
                    {
                        transform.position += 1.5f * (transform.forward * -speed) * Time.deltaTime;
                    }
                    else
                    {
                        transform.position += 1.5f * (transform.forward * speed) * Time.deltaTime;
                    }
                }
                else
                {
                    if (controller.enabled)
                    {
                        if (main.Environment.Fps && AimY < 0f)
                        {
                            controller.Move(transform.forward * 1.5f * -speed * Time.deltaTime + Vector3.up * upspeed * Time.deltaTime);
                        }
                        else
                        {
                            controller.Move(transform.forward * 1.5f * speed * Time.deltaTime + Vector3.up * upspeed * Time.deltaTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts the player into aiming mode. It sets Main.isGunUse, picks the fire point and ammo
        /// values, and shows both crosshairs. Outside the vehicle case, holdItem must be non-null,
        /// because its name and components are read without a check.
        /// </summary>
        void AimWeaponOn()
        {
            Main.isGunUse = true;

            #region MOBILE
            // Riding mobileNo 4 uses a fire point found anywhere under the vehicle by FindDeep,
            // with fixed values of 300 for reload and 10 for magazine, instead of values from a
            // held weapon.
            if (isMobile && mobileNo == 4)
            {
                gunfire = FindDeep(Mobile, "gunFire").transform;
                reload = 300;
                magazine = 10;
                crosshair.enabled = true;
                crosshair2.enabled = true;
                return;
            }
            #endregion

            // The pose is chosen here by item name, using "Pistol", while PlayerControl uses item
            // code 108. These two rules must stay in step, or the pose will switch between frames.
            if (holdItem.name == "Pistol" || holdItem.name == "UZI" || holdItem.name == "Revolver")
            {
                anim.SetBool("Aim", false);
                anim.SetBool("AimP", true);
            }
            else
            {
                anim.SetBool("Aim", true);
                anim.SetBool("AimP", false);
            }
            // Transform.Find looks only among holdItem's direct children for "gunFire". reload and
            // magazine are copied from the weapon component each time aiming starts.
            gunfire = holdItem.transform.Find("gunFire");
            reload = holdItem.GetComponent<weapon>().bullets;
            magazine = holdItem.GetComponent<weapon>().magazine;
            crosshair.enabled = true;
            crosshair2.enabled = true;
        }

        /// <summary>
        /// Leaves aiming mode: clears the flag and both aim poses, passes zero endpoints to gunLine
        /// and hides the crosshairs. reload, magazine and gunfire keep their last values.
        /// </summary>
        void AimWeaponOff()
        {
            Main.isGunUse = false;
            anim.SetBool("Aim", false);
            anim.SetBool("AimP", false);
            gunLine(Vector3.zero, Vector3.zero);
            crosshair.enabled = false;
            crosshair2.enabled = false;
        }
        #endregion（操作）

        #region キス、告白
        /// <summary>
        /// Builds the status suffix shown for target no2: ask-out chance, kiss availability or a
        /// countdown. It returns an empty string in zombie mode, for an invalid, non-type-0, dead,
        /// frozen or exited target, and when neither ask-out nor kiss applies.
        /// </summary>
        string KissAskOutInterval(int no2)
        {
            if (main.isZombie)
            {
                return string.Empty;
            }
            // The negative-index check must come before any indexing into Main.Characters.
            if (no2 < 0)
            {
                return string.Empty;
            }
            if (Main.Characters[no2] == null)
            {
                return string.Empty;
            }
            if (Main.Characters[no2].type != 0)
            {
                return string.Empty;
            }
            if (Main.Characters[no2].isDead)
            {
                return string.Empty;
            }
            if (Main.Characters[no2].freeze)
            {
                return string.Empty;
            }
            if (Main.Characters[no2].isExit)
            {
                return string.Empty;
            }
            string japanese = string.Empty;
            string english = string.Empty;
            // Asking out needs this character's reputation of the target to be at least 50. The
            // displayed chance is the target's reputation of this character divided by 4, so 80
            // shows 20%. This matches LoveYou's roll: 80·25 = 2000 out of 10000.
            if (Main.Characters[no2].lover != CharNo && this.reputation[no2] >= 50f)
            {
                if (Main.Characters[no2].kissTimer <= 0f)
                {
                    japanese = " 告白可能 (確率" + (int)(Main.Characters[no2].reputation[CharNo] / 4f) + "%)";
                    english = " AskOut possible (success" + (int)(Main.Characters[no2].reputation[CharNo] / 4f) + "%)";
                }
                else
                {
                    // Format "0" rounds the remaining kissTimer to whole seconds, so 3.6 shows as
                    // 4.
                    japanese = " 告白可能まで" + Main.Characters[no2].kissTimer.ToString("0") + "秒";
                    english = " AskOut interval " + Main.Characters[no2].kissTimer.ToString("0") + "sec";
                }
            }
            else if (Main.Characters[no2].lover == CharNo)
            {
                if (Main.Characters[no2].kissTimer <= 0f)
                {
                    japanese = " キス可能";
                    english = " kiss possible";
                }
                else
                {
                    japanese = " キス可能まで" + Main.Characters[no2].kissTimer.ToString("0") + "秒";
                    english = " kiss interval " + Main.Characters[no2].kissTimer.ToString("0") + "sec";
                }
            }
            // Both language strings are built, and Main.English picks which one is returned.
            if (Main.English)
            {
                return english;
            }
            return japanese;
        }
        #endregion

        #region その他

        /// <summary>
        /// Scripted vault over the box: input is cleared and the character is frozen, then aligned
        /// with pickupItemObj and placed one unit behind it. It then follows a simple arc frame by
        /// frame, so the arc's length depends on the frame rate.
        /// </summary>
        IEnumerator tobibako()//飛び箱からの飛出し動作
        {
            AimX = 0f;
            AimY = 0f;
            playSound(main.SoundEffect28);
            freeze = true;
            transform.rotation = pickupItemObj.transform.rotation;
            transform.position = pickupItemObj.transform.position - transform.forward * 1f;
            anim.SetTrigger("Tobibako");

            // ay0 is the vertical velocity, starting at 1.15 and dropping 1.3 per second. At 60
            // fps, 45 frames take 0.75 s and leave about 0.175.
            float ay0 = 1.15f;
            for (int i = 0; i < 45; i++)
            {
                ay0 -= Time.deltaTime * 1.3f;
                transform.position += transform.forward * Time.deltaTime * 1.5f;
                transform.position += ay0 * Vector3.up * Time.deltaTime;
                // Height never goes below 0.9. In this first phase the clamp only floors the arc
                // and does not end it.
                if (transform.position.y < 0.9f)
                {
                    transform.position = new Vector3(transform.position.x, 0.9f, transform.position.z);
                }
                yield return null;
            }

            // Up to 10 more frames follow at a slightly faster forward speed of 1.6. The loop
            // breaks on the first frame that dips below 0.9, which lands the character.
            for (int i = 45; i < 55; i++)
            {
                ay0 -= Time.deltaTime * 1.3f;
                transform.position += transform.forward * Time.deltaTime * 1.6f;
                transform.position += ay0 * Vector3.up * Time.deltaTime;
                if (transform.position.y < 0.9f)
                {
                    transform.position = new Vector3(transform.position.x, 0.9f, transform.position.z);
                    break;
                }
                yield return null;
            }
            // Control returns only after the arc ends; any code that freezes this character during
            // the vault would be overridden here.
            freeze = false;
        }

        /// <summary>
        /// Request to swap SNS accounts with no2: both characters are frozen and face each other,
        /// then the outcome is rolled. Acceptance records the swap, gives +15 emotion to both and
        /// saves. Refusal costs this character 30 emotion. Both are unfrozen at the end, about 4 s
        /// after an acceptance or 9 s after a refusal.
        /// </summary>
        IEnumerator GetEmail(int no2)
        {
            //コミュニケーション開始
            stopTaklingEachOther();

            //セリフ初期化、移動や戦闘などの行動を止める
            freeze = true;
            // Freezing the target, clearing its speech and turning it toward the player happen
            // before any wait, so it cannot wander off during the exchange.
            Main.Characters[no2].freeze = true;
            Main.Characters[no2].showTalkText(string.Empty);
            Main.Characters[no2].LookAtNow(CharNo);

            //ミッション達成
            main.SetMissionComplete(18);

            //セリフ
            LookAtNow(no2);
            if (Main.English)
            {
                showTalkText("Can I have\nyour sns acount?");
            }
            else
            {
                showTalkText("SNSのID交換しよう");
            }

            //相手はこちらを向く
            Main.Characters[no2].LookAtNow(CharNo);

            //相手は承諾
            if (reputation[no2] >= 20f && Main.Characters[no2].type >= 0 && Main.Characters[no2].type <= 4 && UnityEngine.Random.Range(0, 10000) < Main.Characters[no2].reputation[CharNo] * 200f)
            {
                yield return new WaitForSeconds(2f);

                //相手はこちらを向く
                Main.Characters[no2].LookAtNow(CharNo);

                //メールしてもらう
                main.Environment.email[no2] = 1;
                //セリフ表示
                if (Main.English)
                {
                    Main.Characters[no2].showTalkText("Of Course!");
                }
                else
                {
                    Main.Characters[no2].showTalkText("いいよ");
                }
                Main.Characters[no2].anim.SetTrigger("Greet2");
                yield return new WaitForSeconds(2f);

                //感情ポイント +
                GetEmotionTogether(no2, 15);

                //メッセージ表示
                if (Main.English)
                {
                    showMessage(getName(CharNo) + " and " + getName(no2) + " exchanged their SNS acounts.");
                }
                else
                {
                    showMessage(getName(CharNo) + "と" + getName(no2) + "はSNSアカウント交換した");
                }

                //保存
                main.envSave();
            }
            //相手は非承諾
            else
            {
                yield return new WaitForSeconds(4f);

                //相手はこちらを向く
                Main.Characters[no2].LookAtNow(CharNo);

                //セリフ表示
                if (Main.English)
                {
                    Main.Characters[no2].showTalkText("I’m sorry");
                }
                else
                {
                    Main.Characters[no2].showTalkText("うーん\nどうしようかな");
                }
                Main.Characters[no2].anim.SetTrigger("Greet");

                //こちらもセリフ表示
                LookAtNow(no2);
                showTalkText(".....");
                anim.SetTrigger("Sad");

                //感情ポイント -
                emotion -= 30f;
                // Only this character loses emotion on refusal; the target's emotion is unchanged.
                pointText("-30emotion", Color.blue);

                yield return new WaitForSeconds(5f);
            }

            //行動を再開
            freeze = false;
            Main.Characters[no2].freeze = false;
        }

        /// <summary>
        /// Adds pts emotion to both this character and no2, and shows a floating "+pts" label above
        /// each. For example, pts 15 gives +15 each.
        /// </summary>
        void GetEmotionTogether(int no2, int pts)
        {
            //主人公の感情ポイント +
            emotion += pts;
            pointText("+" + pts + "emotion", new Color(1f, 0.5f, 0.5f));
            Main.Characters[no2].emotion += pts;
            Main.Characters[no2].pointText("+" + pts + "emotion", new Color(1f, 0.5f, 0.5f));
        }

        //恋人になる処理
        IEnumerator LoveYou(int no2)
        {
            //セリフ初期化、移動や戦闘などの行動を止める
            freeze = true;
            // This and the next two steps freeze the target, clear its speech and turn it toward
            // the player before any bystander reacts.
            Main.Characters[no2].freeze = true;
            Main.Characters[no2].showTalkText(string.Empty);
            Main.Characters[no2].LookAtNow(CharNo);

            //ミッション達成
            main.SetMissionComplete(18);

            //セリフ
            LookAtNow(no2);
            if (Main.English)
            {
                showTalkText("I love you");
            }
            else
            {
                showTalkText("好きです");
            }

            //主人公は誰かを好きだったらショックを受ける
            for (int a = 0; a < Main.CharacterObjects.Count; ++a)
            {
                if (a == CharNo || a == no2)
                {
                    continue;
                }
                if (Main.Characters[a] == null)
                {
                    continue;
                }
                if (Main.Characters[a].type >= 40)
                {
                    continue;
                }
                // Only type-0 characters for which lookable(CharNo, 10f) passes react; they turn
                // toward the player first.
                if (Main.Characters[a].lookable(CharNo, 10f) && Main.Characters[a].type == 0)
                {
                    Main.Characters[a].LookAtNow(CharNo);

                    //主人公は祝福または激怒
                    if (Main.Characters[a].lover == CharNo)
                    {
                        //ミッション達成
                        main.SetMissionComplete(22);

                        // Random.Range with ints excludes the upper bound, so the lover's
                        // evaluation of the player drops by 40 to 99.
                        Main.Characters[a].sendEval(CharNo, -UnityEngine.Random.Range(40, 100));
                        if (Main.English)
                        {
                            Main.Characters[a].showTalkText("drop dead!");
                        }
                        else
                        {
                            Main.Characters[a].showTalkText("ふざけんな");
                        }

                        //主人公が嫌いになったら振られたことを知る
                        if (Main.Characters[a].reputation[CharNo] <= 0)
                        {
                            Main.Characters[a].lover = -1;

                            //メッセージ表示
                            if (Main.English)
                            {
                                showMessage(getName(a) + " does't love you any more");
                            }
                            else
                            {
                                showMessage(getName(a) + "はあなたと別れました");
                            }
                        }
                    }
                    else
                    {
                        // Other bystanders are sent toward the player's current position. The
                        // state is set to Call, reportNo points at the player and goalNo is −1, so
                        // newGoal uses goalPos instead of a character target.
                        Main.Characters[a].state = (int)CharacterState.Call;
                        Main.Characters[a].goal = null;
                        Main.Characters[a].reportNo = CharNo;
                        Main.Characters[a].goalPos = transform.position;
                        Main.Characters[a].goalNo = -1;
                        Main.Characters[a].newGoal();
                        //セリフ表示
                        if (Main.English)
                        {
                            Main.Characters[a].showTalkText("wow");
                        }
                        else
                        {
                            Main.Characters[a].showTalkText("わお");
                        }
                    }
                }
            }
            // The target is turned toward the player again after the bystander loop, because that
            // loop may have run other look calls.
            Main.Characters[no2].LookAtNow(CharNo);

            //相手が主人公を好きだったら承諾
            if (Main.Characters[no2].type == 0 && reputation[no2] >= 50f && UnityEngine.Random.Range(0, 10000) < Main.Characters[no2].reputation[CharNo] * 25f)
            {
                yield return new WaitForSeconds(2f);
                //相手はこちらを向く
                Main.Characters[no2].LookAtNow(CharNo);

                // The relationship is set on both sides; KissAskOutInterval reads the target's
                // lover field to switch from ask-out to kiss.
                lover = no2;
                Main.Characters[no2].lover = CharNo;

                //ミッション達成
                main.SetMissionComplete(21);

                //相手のセリフ
                if (Main.English)
                {
                    Main.Characters[no2].showTalkText("Of Course!");
                }
                else
                {
                    Main.Characters[no2].showTalkText("ありがとう");
                }
                Main.Characters[no2].anim.SetTrigger("Greet2");
                // Zeroing both kiss timers makes a kiss available immediately, which
                // KissAskOutInterval reports as possible.
                Main.Characters[no2].kissTimer = 0f;
                kissTimer = 0f;
                yield return new WaitForSeconds(2f);

                //主人公に寄っていく
                Main.Characters[no2].state = (int)CharacterState.FollowMe;
                Main.Characters[no2].goal = null;
                Main.Characters[no2].goalNo = CharNo;
                Main.Characters[no2].newGoal();

                //感情ポイント +
                emotion += 30f;
                pointText("+30emotion", new Color(1f, 0.5f, 0.5f));
                Main.Characters[no2].emotion += 30f;
                Main.Characters[no2].pointText("+30emotion", new Color(1f, 0.5f, 0.5f));

                //メッセージ表示
                if (Main.English)
                {
                    showMessage(getName(CharNo) + " and " + getName(no2) + " have become lovers");
                }
                else
                {
                    showMessage(getName(CharNo) + "と" + getName(no2) + "は恋人になりました");
                }
            }
            else
            {
                // Refusal waits longer than acceptance (4 s against 2 s), and the player holds the
                // sad reaction for a further 5 s before the freeze lifts.
                yield return new WaitForSeconds(4f);

                //相手はこちらを向く
                Main.Characters[no2].LookAtNow(CharNo);

                //セリフ表示
                if (Main.English)
                {
                    Main.Characters[no2].showTalkText("I’m sorry");
                }
                else
                {
                    Main.Characters[no2].showTalkText("ごめんなさい");
                }
                Main.Characters[no2].anim.SetTrigger("Greet");

                //こちらもセリフ表示
                LookAtNow(no2);
                showTalkText(".....");
                anim.SetTrigger("Sad");

                //感情ポイント -
                emotion -= 30f;
                pointText("-30emotion", Color.blue);
                yield return new WaitForSeconds(5f);
            }

            //コミュニケーション終了
            stopTaklingEachOther();

            //行動を再開
            freeze = false;
            Main.Characters[no2].freeze = false;
        }
        #endregion
    }
}
