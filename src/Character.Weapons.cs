/*
 * Gives each character its weapon and head-accessory behaviour: item checks by GameObject name and
 * item code, the player's shot path that spawns bullets, rockets and shell casings, separate shot
 * routines for the helicopter, a sniper shot and NPCs, and placing hats and accessories on the
 * head. fire() gates on isAimWeapon() and then spends one round from the held weapon and one from
 * reload. NPC shots are split into an animation trigger and a delayed spawn that share the
 * NPCfireTarget field. Every spawned copy has "(Clone)" stripped so its name equals the loaded
 * resource name. myHairMeganeSetup caches the hair and glasses renderers, and AcceEquip parents
 * accessories to playerHead with fixed or height-scaled offsets.
 */
using UnityEngine;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        // 髪・眼鏡の表示非表示
        public void myHairMeganeSetup()
        {
            // タイトル時に運用
            if (playerHead == null) return;

            // Police boss・EnemyCorpo
            if (model == 2 || model == 3) return;

            // Cleared first so a megane value outside 1–3 leaves no stale renderer from an earlier
            // call; each numbered value picks a child by name anywhere under the head.
            myMegane = null;
            if (megane == 1) myMegane = FindDeep(playerHead, "megane").GetComponent<MeshRenderer>();
            if (megane == 2) myMegane = FindDeep(playerHead, "megane2").GetComponent<MeshRenderer>();
            if (megane == 3) myMegane = FindDeep(playerHead, "megane3").GetComponent<MeshRenderer>();
            // Hair is looked up only for sex 0; for any other value myHair and myHair2 keep
            // whatever they held before.
            if (sex == 0)
            {
                // Plain concatenation, so hairNo 5 gives "Hair005" and hairNo 12 gives "Hair0012".
                string hairName = "Hair00" + hairNo;
                if (FindDeep(playerHead, hairName) == null)
                {
                    // With no matching child the method stops, and myHair keeps its previous
                    // renderer instead of being cleared.
                    return;
                }
                else
                {
                    myHair = FindDeep(playerHead, hairName).GetComponent<MeshRenderer>();
                    myHair2 = null;
                }
            }
        }

        /// <summary>
        /// True for anything fire() accepts: the mobile case with mobileNo 4 needs no held item at
        /// all; otherwise the held object's name must be one of the five gun names, or the item
        /// code must be 107, 108 or 119, the code fire() launches rockets for.
        /// </summary>
        bool isAimWeapon()
        {
            if (mobileNo == 4 && isMobile) return true;
            if (!holdItem) return false;
            if (holdItem.name == "Pistol") return true;
            if (holdItem.name == "Revolver") return true;
            if (holdItem.name == "UZI") return true;
            if (holdItem.name == "Ak-47") return true;
            if (holdItem.name == "Shotgun") return true;
            if (isItemHave == 107 || isItemHave == 108 || isItemHave == 119) return true;
            return false;
        }

        /// <summary>
        /// Narrower than isAimWeapon: only these three names count, so Shotgun, Ak-47 and the item
        /// codes 107, 108 and 119 return false.
        /// </summary>
        bool isPistol()
        {
            if (holdItem == null) return false;
            if (holdItem.name == "Pistol") return true;
            if (holdItem.name == "Revolver") return true;
            if (holdItem.name == "UZI") return true;
            return false;
        }

        bool isSwingWeapon()
        {
            if (holdItem == null) return false;
            // Order matters: codes 102 and 105 are rejected before the name checks, so even a
            // trashbox or notepc held under those codes is not a swing weapon; the range test then
            // accepts 100, 101, 103, 104 and 106.
            if (isItemHave == 102 || isItemHave == 105) return false;
            if (holdItem.name == "trashbox") return true;
            if (holdItem.name == "notepc") return true;
            if (isItemHave >= 100 && isItemHave <= 106) return true;
            return false;
        }

        void gunDrop()
        {
            if (!holdItem) return;
            // Only aim weapons are dropped here; a held melee item stays in hand and nothing
            // happens.
            if (isAimWeapon())
            {
                playSound(main.SoundEffect23);
                StartCoroutine(ItemDrop(false));
                // Both aiming flags are cleared so the animator leaves either aim pose once the
                // gun is gone.
                anim.SetBool("Aim", false);
                anim.SetBool("AimP", false);
            }
        }

        void resetMurderSwingFlag()
        {
            nowMurder = false;
            nowSwing = false;
        }

        // 薬莢
        void cartridge(Transform gun)
        {
            // A held Revolver ejects nothing; the revolver branches of fire() do not call this
            // either.
            if (holdItem && holdItem.name == "Revolver") return;

            Vector3 pos = Vector3.zero;
            if (holdItem)
            {
                // Casings spawn behind and slightly right of the muzzle: Pistol and UZI 0.15 back,
                // anything else or no held item 0.5 back. With the gun at the origin facing +Z and
                // right along +X, a Pistol casing appears at (0.05, 0, -0.15).
                if (holdItem.name == "Pistol" || holdItem.name == "UZI")
                {
                    pos = gun.position - gun.forward * 0.15f + gun.right * 0.05f;
                }
                else
                {
                    pos = gun.position - gun.forward * 0.5f + gun.right * 0.05f;
                }
            }
            else
            {
                pos = gun.position - gun.forward * 0.5f + gun.right * 0.05f;
            }

            GameObject cartridge = (GameObject)Instantiate(Resources.Load("cartridge"),
                pos, gun.rotation);
            // Strips the suffix Unity adds to instantiated copies so the object's name equals the
            // resource name.
            cartridge.name = cartridge.name.Replace("(Clone)", string.Empty);

            // The impulse points up and to the right with a forward jitter of at most ±0.1, then
            // is scaled by 0.3–0.5; up plus right alone has length about 1.41, so the kick is
            // roughly 0.42 to 0.71.
            Vector3 forward = (gun.up + gun.right + gun.forward * Random.Range(-0.1f, 0.1f)) * Random.Range(0.3f, 0.5f);
            cartridge.GetComponent<Rigidbody>().AddForce(forward, ForceMode.Impulse);
            // Casings remove themselves after six seconds so sustained fire does not pile them up.
            Destroy(cartridge, 6f);
        }

        // 射撃
        void fire()
        {
            // Both checks fail silently, so an empty reload count simply produces no shot.
            if (!isAimWeapon()) return;
            if (reload <= 0) return;

            // Spawn jitter of up to ±0.1 per axis; UZI shots and the aimed rotation use it, while
            // Pistol, Revolver and AK shots in the straight branch spawn exactly at the muzzle.
            Vector3 adjust = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f));
            // The dot of character facing and camera facing picks the mode: below zero the
            // character faces against the camera's view and shots go straight along
            // gunfire.forward; at zero or above, e.g. 1 with the camera looking over the shoulder,
            // shots are aimed at gunTarget.
            float dr = Vector3.Dot(transform.forward, cameraTransform.forward);
            Vector3 bulletFw = Vector3.zero;
            if (dr < 0)
            {
                // 前を撃っている
                bulletFw = gunfire.forward;
                if (isItemHave == 119)
                {
                    // ロケットランチャー
                    GameObject rocket = (GameObject)Instantiate(Resources.Load("Rocket"), gunfire.position, gunfire.rotation);
                    rocket.name = rocket.name.Replace("(Clone)", string.Empty);
                    // The rocket gets its flight direction and the shooter's CharNo; unlike
                    // bullets it is given no damage value here.
                    rocket.GetComponent<Rocket>().fw = gunfire.forward;
                    rocket.GetComponent<Rocket>().owner = CharNo;
                }
                else
                {
                    if (holdItem.name == "Shotgun")
                    {
                        // Shotgun
                        for (int i = 0; i < 4; i++)
                        {
                            // Four pellets, each with a fresh jitter of up to ±0.2 but the same
                            // flight direction, at 20 damage each, so a full hit totals 80; the
                            // volley ejects one casing and spends one round.
                            adjust = new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f));
                            GameObject shotgun = (GameObject)Instantiate(Resources.Load("Bullet"), gunfire.position + adjust, gunfire.rotation);
                            shotgun.name = shotgun.name.Replace("(Clone)", string.Empty);
                            shotgun.GetComponent<bullet>().MoveDirection = gunfire.forward;
                            shotgun.GetComponent<bullet>().owner = CharNo;
                            shotgun.GetComponent<bullet>().damage = 20f;
                        }
                        cartridge(gunfire);
                    }
                    else if (holdItem.name == "UZI")
                    {
                        // UZI
                        GameObject bullet = (GameObject)Instantiate(Resources.Load("Bullet"), gunfire.position + adjust, gunfire.rotation);
                        bullet.name = bullet.name.Replace("(Clone)", string.Empty);
                        bullet.GetComponent<bullet>().MoveDirection = gunfire.forward;
                        bullet.GetComponent<bullet>().owner = CharNo;
                        // UZI hits harder straight ahead (16) than when aimed (13).
                        bullet.GetComponent<bullet>().damage = 16f;
                        cartridge(gunfire);
                    }
                    else if (holdItem.name == "Pistol")
                    {
                        GameObject bullet = (GameObject)Instantiate(Resources.Load("Bullet"), gunfire.position, gunfire.rotation);
                        bullet.name = bullet.name.Replace("(Clone)", string.Empty);
                        bullet.GetComponent<bullet>().MoveDirection = gunfire.forward;
                        bullet.GetComponent<bullet>().owner = CharNo;
                        bullet.GetComponent<bullet>().damage = 20f;
                        cartridge(gunfire);
                    }
                    else if (holdItem.name == "Revolver")
                    {
                        // pistol
                        GameObject bullet = (GameObject)Instantiate(Resources.Load("Bullet"), gunfire.position, gunfire.rotation);
                        bullet.name = bullet.name.Replace("(Clone)", string.Empty);
                        bullet.GetComponent<bullet>().MoveDirection = gunfire.forward;
                        bullet.GetComponent<bullet>().owner = CharNo;
                        // Revolver: 45 damage straight ahead against 40 aimed, and no casing.
                        bullet.GetComponent<bullet>().damage = 45f;
                    }
                    else
                    {
                        // ak
                        GameObject bullet = (GameObject)Instantiate(Resources.Load("Bullet"), gunfire.position, gunfire.rotation);
                        bullet.name = bullet.name.Replace("(Clone)", string.Empty);
                        bullet.GetComponent<bullet>().MoveDirection = gunfire.forward;
                        bullet.GetComponent<bullet>().owner = CharNo;
                        // Any aim weapon not matched by name above, such as Ak-47 or item codes
                        // 107 and 108, lands here with 40 damage.
                        bullet.GetComponent<bullet>().damage = 40f;
                        cartridge(gunfire);
                    }
                }
            }
            else
            {
                // 照準射撃
                bulletFw = (gunTarget.position - gunfire.position).normalized;
                // The rotation includes the random jitter, so spawned bullets are tilted slightly
                // even though MoveDirection is the exact muzzle-to-target direction.
                Quaternion q = Quaternion.LookRotation(gunTarget.position + adjust - gunfire.position);
                if (isItemHave == 119)
                {
                    // ロケットランチャー
                    GameObject rocket = (GameObject)Instantiate(Resources.Load("Rocket"), gunfire.position, q);
                    rocket.name = rocket.name.Replace("(Clone)", string.Empty);
                    rocket.GetComponent<Rocket>().fw = (gunTarget.position - gunfire.position).normalized;
                    rocket.GetComponent<Rocket>().owner = CharNo;
                }
                else
                {
                    if (holdItem.name == "Shotgun")
                    {
                        // Shotgun
                        for (int i = 0; i < 4; i++)
                        {
                            // Same four-pellet volley as the straight shot, but every pellet flies
                            // along the muzzle-to-target direction.
                            adjust = new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f));
                            GameObject shotgun = (GameObject)Instantiate(Resources.Load("Bullet"), gunfire.position + adjust, q);
                            shotgun.name = shotgun.name.Replace("(Clone)", string.Empty);
                            shotgun.GetComponent<bullet>().MoveDirection = (gunTarget.position - gunfire.position).normalized;
                            shotgun.GetComponent<bullet>().owner = CharNo;
                            shotgun.GetComponent<bullet>().damage = 20f;
                        }
                        cartridge(gunfire);
                    }
                    else if (holdItem.name == "UZI")
                    {
                        // UZI
                        GameObject bullet = (GameObject)Instantiate(Resources.Load("Bullet"), gunfire.position + adjust, q);
                        bullet.name = bullet.name.Replace("(Clone)", string.Empty);
                        bullet.GetComponent<bullet>().MoveDirection = (gunTarget.position - gunfire.position).normalized;
                        bullet.GetComponent<bullet>().owner = CharNo;
                        bullet.GetComponent<bullet>().damage = 13f;
                        cartridge(gunfire);
                    }
                    else if (holdItem.name == "Pistol")
                    {
                        // pistol
                        GameObject bullet = (GameObject)Instantiate(Resources.Load("Bullet"), gunfire.position, q);
                        bullet.name = bullet.name.Replace("(Clone)", string.Empty);
                        bullet.GetComponent<bullet>().MoveDirection = (gunTarget.position - gunfire.position).normalized;
                        bullet.GetComponent<bullet>().owner = CharNo;
                        bullet.GetComponent<bullet>().damage = 20f;
                        cartridge(gunfire);
                    }
                    else if (holdItem.name == "Revolver")
                    {
                        // pistol
                        GameObject bullet = (GameObject)Instantiate(Resources.Load("Bullet"), gunfire.position, q);
                        bullet.name = bullet.name.Replace("(Clone)", string.Empty);
                        bullet.GetComponent<bullet>().MoveDirection = (gunTarget.position - gunfire.position).normalized;
                        bullet.GetComponent<bullet>().owner = CharNo;
                        bullet.GetComponent<bullet>().damage = 40f;
                    }
                    else
                    {
                        // ak
                        adjust = Vector3.zero;
                        // adjust was just zeroed, so the offset adds nothing and the AK bullet
                        // starts at the muzzle; q was built earlier and still carries the jitter.
                        GameObject bullet = (GameObject)Instantiate(Resources.Load("Bullet"), gunfire.position + adjust * 0.1f, q);
                        bullet.name = bullet.name.Replace("(Clone)", string.Empty);
                        bullet.GetComponent<bullet>().MoveDirection = (gunTarget.position - gunfire.position).normalized;
                        bullet.GetComponent<bullet>().owner = CharNo;
                        bullet.GetComponent<bullet>().damage = 40f;
                        cartridge(gunfire);
                    }
                }
            }

            // Every shot that passes the checks, including a rocket or a whole shotgun volley,
            // spends exactly one round from the weapon component and one from reload.
            holdItem.GetComponent<weapon>().bullets--;
            reload--;

            // 鉄砲火
            GameObject psa = Instantiate(MuzzleFlash, gunfire.position + bulletFw * 1f, Quaternion.identity);
            Destroy(psa, 0.6f);
        }

        // 射撃
        void heliFire()
        {
            // Jitter of ±0.1 scaled by 5, so helicopter bullets can spawn up to 0.5 off the muzzle
            // on each axis; bombs and rockets ignore it.
            Vector3 adjust = new Vector3(
                Random.Range(-0.1f, 0.1f),
                Random.Range(-0.1f, 0.1f),
                Random.Range(-0.1f, 0.1f)) * 5f;
            // weaponNo 2 drops a TimeBomb and 1 fires a rocket, both counted against magazine; any
            // other value fires a 45-damage bullet counted against reload. No count is checked
            // here, so limits must be enforced before the call.
            if (weaponNo == 2)
            {
                GameObject bomb = (GameObject)Instantiate(Resources.Load("TimeBomb"),
                    gunfire.position, gunfire.rotation);
                bomb.name = bomb.name.Replace("(Clone)", string.Empty);
                bomb.GetComponent<TimeBomb>().trigger = true;
                magazine--;
            }
            else
            {
                if (weaponNo == 1)
                {
                    GameObject rocket = (GameObject)Instantiate(Resources.Load("Rocket"),
                        gunfire.position, gunfire.rotation);
                    rocket.name = rocket.name.Replace("(Clone)", string.Empty);
                    rocket.GetComponent<Rocket>().fw = gunfire.forward;
                    rocket.GetComponent<Rocket>().owner = CharNo;
                    magazine--;
                }
                else
                {
                    GameObject bullet = (GameObject)Instantiate(Resources.Load("Bullet"),
                        gunfire.position + adjust, gunfire.rotation);
                    bullet.name = bullet.name.Replace("(Clone)", string.Empty);
                    bullet.GetComponent<bullet>().MoveDirection = gunfire.forward;
                    bullet.GetComponent<bullet>().owner = CharNo;
                    bullet.GetComponent<bullet>().damage = 45f;

                    reload--;
                }
            }
        }
        // 狙撃
        void SakuraFire()
        {
            // Always shoots at the character indexed by playerNo.
            int target = playerNo;

            // se
            playSound(main.SoundEffect3);
            
            Vector3 adjust = new Vector3(
                Random.Range(-0.1f, 0.1f), 
                Random.Range(-0.1f, 0.1f), 
                Random.Range(-0.1f, 0.1f));
            
            // The random offset is discarded, so the shot spawns exactly at the muzzle with no
            // spread.
            adjust = Vector3.zero;
            Quaternion q = Quaternion.LookRotation(Main.CharacterObjects[target].transform.position - gunfire.position);
            GameObject bullet = (GameObject)Instantiate(Resources.Load("PoliceBullet"),
                                    gunfire.position + adjust * 0.1f, q);
            bullet.name = bullet.name.Replace("(Clone)", string.Empty);
            bullet.transform.position = gunfire.position + adjust * 0.1f;
            // The rotation above aims at the target object's origin while fw aims at its torso, so
            // the two directions can differ.
            bullet.GetComponent<PoliceBullet>().fw = (Main.Characters[target].playerTorso.transform.position - gunfire.position).normalized;
            bullet.GetComponent<PoliceBullet>().owner = CharNo;
            
            // 鉄砲火
            GameObject psa = Instantiate(MuzzleFlash, gunfire.position, Quaternion.identity);
            Destroy(psa, 0.5f);
        }
        // 銃撃 NPC
        void NPCfire(int no2)
        {
            // デリヤクラブで射撃しないキャラはやめる
            if(type != 45)
            {
                // Outside type 45 an NPC shoots only while holding item 107 or 108 with reload
                // left; type 45 skips both checks.
                if (isItemHave < 107 || isItemHave > 108) return;
                if (reload <= 0) return;
            }

            // Invoke cannot pass arguments, so the target is parked in this field for the delayed
            // overload; a second call within 0.5 seconds overwrites it and both pending shots go
            // at the newer target.
            NPCfireTarget = no2;
            
            // The animation starts at once; the string-named Invoke runs the parameterless NPCfire
            // overload below, which spawns the bullet 0.5 seconds later.
            anim.SetTrigger("Fire");
            // 射撃タイミング
            Invoke("NPCfire", 0.5f);
        }

        // 銃撃 NPC
        void NPCfire()
        {
            // Reads the target stored by NPCfire(int) when the shot was scheduled.
            int target = NPCfireTarget;

            // se
            playSound(main.SoundEffect3);

            Vector3 adjust = new Vector3(
                Random.Range(-0.1f, 0.1f),
                Random.Range(-0.1f, 0.1f),
                Random.Range(-0.1f, 0.1f));

            // Spread is discarded as in SakuraFire, so the bullet leaves the muzzle exactly; only
            // the prefab and its component differ.
            adjust = Vector3.zero;
            Quaternion q = Quaternion.LookRotation(Main.CharacterObjects[target].transform.position - gunfire.position);
            GameObject bullet = (GameObject)Instantiate(Resources.Load("NPCBullet"),
                                    gunfire.position + adjust * 0.1f, q);
            bullet.name = bullet.name.Replace("(Clone)", string.Empty);
            bullet.GetComponent<NPCbullet>().fw = (Main.Characters[target].playerTorso.transform.position - gunfire.position).normalized;
            bullet.GetComponent<NPCbullet>().owner = CharNo;

            // Ammo is spent only for types other than 45, mirroring the checks NPCfire(int) skips
            // for that type.
            if (type != 45)
            {
                holdItem.GetComponent<weapon>().bullets--;
                reload--;
            }
        
            // 鉄砲火
            GameObject psa = Instantiate(MuzzleFlash, gunfire.position, Quaternion.identity);
            Destroy(psa, 0.5f);
        }


        void itemPickup()
        {
            itemEquipRightHand(holdItem, playerRightHand);
        }

        // アクセサリー装備
        public void AcceEquip(GameObject ob)
        {
            // Kinematic so physics no longer moves the accessory once it is parented to the head;
            // objects without a Rigidbody are left as they are. Names matched nowhere below get
            // only this change and stay unparented.
            if (ob.GetComponent<Rigidbody>() != null)
            {
                ob.GetComponent<Rigidbody>().isKinematic = true;
            }

            // PC版デリヤクラブ
            if (type == 45 || type == 47 || model >= 2)
            {
                // For type 45, type 47 or any model from 2 upward, the six hats get fixed
                // head-local offsets with no height correction and return at once; Neko,
                // Headphone, Hairband and Soldier_helmet fall through to their own checks below.
                if (ob.name == "PoliceCap")
                {
                    // SetParent keeps world placement by default, so local position and rotation
                    // are set after parenting to override what it computed.
                    ob.transform.SetParent(playerHead.transform);
                    ob.transform.localPosition = new Vector3(2.083f, -0.526f, -0.0011f);
                    ob.transform.localRotation = Quaternion.Euler(new Vector3(283.0f, 90.0f, 0.0f));
                    ob.transform.localScale = new Vector3(1.11f, 1.10f, 1.10f);
                    return;
                }

                if (ob.name == "ArmyHat")
                {
                    ob.transform.SetParent(playerHead.transform);
                    ob.transform.localPosition = new Vector3(-0.09f, -0.0032f, -0.0003f);
                    ob.transform.localRotation = Quaternion.Euler(new Vector3(2.0f, -90f, -180));
                    ob.transform.localScale = new Vector3(1.45f, 1.55f, 1.25f);
                    return;
                }

                if (ob.name == "CapHat")
                {
                    ob.transform.SetParent(playerHead.transform);
                    ob.transform.localPosition = new Vector3(-0.1023f, -0.0027f, -0.0052f);
                    ob.transform.localRotation = Quaternion.Euler(new Vector3(-177.57f, 93.63f, -34.32f));
                    ob.transform.localScale = new Vector3(1.4f, 1.3f, 0.9f);
                    return;
                }

                if (ob.name == "CowboyHat")
                {
                    // No scale is set for this hat, so it keeps whatever local scale SetParent
                    // computed to preserve its world size.
                    ob.transform.SetParent(playerHead.transform);
                    ob.transform.localPosition = new Vector3(-0.12f, 0.001f, 0.0052f);
                    ob.transform.localRotation = Quaternion.Euler(new Vector3(-3.87f, -90.0f, 5.7f));
                    return;
                }

                if (ob.name == "EarFlapsHat")
                {
                    ob.transform.SetParent(playerHead.transform);
                    ob.transform.localPosition = new Vector3(-0.12f, -0.0014f, 0.0000f);
                    ob.transform.localRotation = Quaternion.Euler(new Vector3(-8.987f, -92.0f, 0.0f));
                    ob.transform.localScale = new Vector3(0.92f, 1.13f, 1.25f);
                    return;
                }

                if (ob.name == "WinterHat")
                {
                    // Like CowboyHat, no scale is set, so the scale from SetParent stays.
                    ob.transform.SetParent(playerHead.transform);
                    ob.transform.localPosition = new Vector3(-0.12f, 0f, .0f);
                    ob.transform.localRotation = Quaternion.Euler(new Vector3(-166f, 88f, -180));
                    return;
                }
            }

            // 身長による補間
            if (ob.name == "PoliceCap")
            {
                // Height offset: cHeight = (height − 1) × 0.8, so height 1.1 gives 0.08 and the
                // cap sits at local y −1.946 + 0.08 = −1.866; height 1.0 gives no shift.
                float cHeight = (height - 1.0f) * 0.8f;
                if (sex == 1)
                {
                    cHeight += 0.004f;
                    // The 1.1 enlargement is applied before SetParent, which keeps world scale, so
                    // it survives parenting; equipping the same object again multiplies it again.
                    ob.transform.localScale *= 1.1f;
                }
                ob.transform.SetParent(playerHead.transform);
                ob.transform.localPosition = new Vector3(0.0f, -1.946f + cHeight, 0.0f);
                ob.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
                return;
            }
            if (ob.name == "ArmyHat")
            {
                float cHeight = (height - 1.0f) * 0.8f;
                if (sex == 1)
                {
                    cHeight += 0.004f;
                    ob.transform.localScale *= 1.1f;
                }
                ob.transform.SetParent(playerHead.transform);
                ob.transform.localPosition = new Vector3(0.0010f, 0.0708f + cHeight, 0.013f);
                ob.transform.localRotation = Quaternion.Euler(new Vector3(-92.6f, 5.824f, -5.92f));
                return;
            }

            if (ob.name == "CapHat")
            {
                float cHeight = (height - 1.0f) * 0.8f;
                if (sex == 1)
                {
                    cHeight += 0.005f;
                    ob.transform.localScale *= 1.1f;
                }
                ob.transform.SetParent(playerHead.transform);
                ob.transform.localPosition = new Vector3(0.0051f, 0.0961f + cHeight, 0.0152f);
                ob.transform.localRotation = Quaternion.Euler(new Vector3(-92.9f, 3.45f, -3.42f));
                return;
            }

            if (ob.name == "CowboyHat")
            {
                float cHeight = (height - 1.0f) * 0.8f;
                if (sex == 1)
                {
                    cHeight += 0.017f;
                    ob.transform.localScale *= 1.1f;
                }
                ob.transform.SetParent(playerHead.transform);
                ob.transform.localPosition = new Vector3(0.0f, 0.0920f + cHeight, 0.0161f);
                ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0.0f, 0.0f));
                return;
            }

            if (ob.name == "EarFlapsHat")
            {
                float cHeight = (height - 1.0f) * 0.8f;
                if (sex == 1)
                {
                    cHeight += 0.005f;
                    ob.transform.localScale *= 1.1f;
                }
                ob.transform.SetParent(playerHead.transform);
                ob.transform.localPosition = new Vector3(0.0f, 0.0984f + cHeight, 0.0136f);
                ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0.0f, 0.0f));
                return;
            }

            if (ob.name == "WinterHat")
            {
                float cHeight = (height - 1.0f) * 0.8f;
                if (sex == 1)
                {
                    cHeight += 0.005f;
                    ob.transform.localScale *= 1.1f;
                }
                ob.transform.SetParent(playerHead.transform);
                ob.transform.localPosition = new Vector3(0.0f, 0.107f + cHeight, 0.0159f);
                ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0.0f, 0.0f));
                return;
            }
        
            // Neko ears use the same type and model test as the hats for fixed placement; the
            // height path has no return, but the later name checks cannot match, so nothing else
            // runs.
            if (ob.name == "Neko01" || ob.name == "Neko02")
            {
                // PC版デリヤクラブ
                if (type == 45 || type == 47 || model >= 2)
                {
                    ob.transform.SetParent(playerHead.transform);
                    ob.transform.localPosition = new Vector3(0.385f, -0.0323f, 0.0067f);
                    ob.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, -180.0f, -90.0f));
                    return;
                }

                float cHeight = (height - 1.0f) * 0.8f;
                if (sex == 1)
                {
                    // Neko, Headphone and Hairband move up for sex 1 but are not rescaled.
                    cHeight += 0.015f;
                }
                ob.transform.SetParent(playerHead.transform);
                ob.transform.localPosition = new Vector3(0.0f, -0.396f + cHeight, 0.013f);
                ob.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
            }

            if (ob.name == "Headphone")
            {
                // PC版デリヤクラブ
                if (model == 2 || model == 3)
                {
                    // Unlike hats and Neko, Headphone uses the fixed offset only for model 2 or 3,
                    // so type 45 or 47 with a lower model gets the height-based placement.
                    ob.transform.SetParent(playerHead.transform);
                    ob.transform.localPosition = new Vector3(-0.21f, -0.0021f, 0.0011f);
                    ob.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, 90.0f, 0.0f));
                    return;
                }

                float cHeight = (height - 1.0f) * 0.8f;
                if (sex == 1)
                {
                    cHeight += 0.015f;
                }
                ob.transform.SetParent(playerHead.transform);
                ob.transform.localPosition = new Vector3(0.0f, 0.215f + cHeight, 0.0f);
                ob.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
            }

            if (ob.name == "Hairband")
            {
                // PC版デリヤクラブ
                if (model == 2 || model == 3)
                {
                    // Same model-only test as Headphone; the fixed placement is the head origin
                    // with a rotation.
                    ob.transform.SetParent(playerHead.transform);
                    ob.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    ob.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, 90.0f, 0.0f));
                    return;
                }

                float cHeight = (height - 1.0f) * 0.8f;
                if (sex == 1)
                {
                    cHeight += 0.015f;
                }
                ob.transform.SetParent(playerHead.transform);
                ob.transform.localPosition = new Vector3(0.0f, -0.017f + cHeight, 0.0f);
                ob.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
            }

            if (ob.name == "Soldier_helmet")
            {
                // PC版デリヤクラブ
                if (model == 2 || model == 3)
                {
                    ob.transform.SetParent(playerHead.transform);
                    ob.transform.localPosition = new Vector3(1.34f, 0.0228f, 0.0f);
                    ob.transform.localRotation = Quaternion.Euler(new Vector3(-90.0f, 90.0f, 0.0f));
                    return;
                }

                float cHeight = (height - 1.0f) * 0.8f;
                if (sex == 1)
                {
                    cHeight += 0.006f;
                    // Soldier_helmet is scaled for sex 1 like the hats, but by 1.05 instead of
                    // 1.1, again before SetParent.
                    ob.transform.localScale *= 1.05f;
                }
                ob.transform.SetParent(playerHead.transform);
                ob.transform.localPosition = new Vector3(0.0f, -1.37f + cHeight, 0.05f);
                ob.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
            }
        }
    }
}
