/*
 * Unity component holding a single DesignResult in a public field for a scene object to carry.
 */
using ZENVORIA;
using ZENVORIA.Util;
using BattleTech.Framework;
using BattleTech;
using Harmony;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BattleTech.Framework
{
	public class TemplatedResultFactory : MonoBehaviour
	{

		public DesignResult payload;
	}
}
