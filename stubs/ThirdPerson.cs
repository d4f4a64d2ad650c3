// Stand-in for Unity's Standard Assets third-person character, which no registry serves: what the project calls.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson;

public class ThirdPersonCharacter : MonoBehaviour { public Weapon currentWeapon; }

public class ThirdPersonUserControl : MonoBehaviour { }
