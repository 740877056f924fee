/*
 * Builds and caches the folder lists the game reads data from, all rooted under Unity's
 * Application.dataPath. GetAllPaths joins a relative data folder to the StreamingAssetsSource root
 * and to every content pack folder, and keeps only the directories that exist. The typed getters
 * store those results in static lists. Each cache is filled on its first call and never rebuilt,
 * so folders created afterwards are not picked up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ZENVORIA.Scripting.Constants {
	public static class PathConstants {

		private static List<string> contentPackPathList = null;
		private static List<string> contractPathList = null;
		private static List<string> eventPathList  = null;
		private static List<string> unitPathList  = null;

		/// <summary>
		/// Evaluated once during static initialization, so it reflects Application.dataPath at that
		/// moment.
		/// </summary>
		public static string streamingAssetsSourcePath = GetStreamingAssetsSourcePath();

		public static string GetContentPackSourcePath() {
			return Path.Combine(Application.dataPath, "ContentPackSource");
		}
		
		public static string GetStreamingAssetsPath() {
			return Path.Combine(Application.dataPath, "StreamingAssets");
		}

		public static string GetStreamingAssetsSourcePath() {
			return Path.Combine(Application.dataPath, "StreamingAssetsSource");
		}

		/// <summary>
		/// Only a missing directory triggers the swap, and only a path that has forward slashes on
		/// both sides of StreamingAssets matches.
		/// </summary>
		public static string ReplaceStreamingAssetsIfNeeded(string path) {
			if(!Directory.Exists(path)) {
				path = path.Replace("/StreamingAssets/", "/StreamingAssetsSource/");
			}
			return path;
		}

		public static List<string> GetContentPackPathList() {
			if(contentPackPathList == null) {
				contentPackPathList = new List<string>();
				if(Directory.Exists(GetContentPackSourcePath())) {
					contentPackPathList.AddRange(Directory.GetDirectories(GetContentPackSourcePath()));
				}	
			}		
			return contentPackPathList;
		}
		
		/// <summary>
		/// Returns the base folder first, then each content pack's matching folder; for example,
		/// data/mech present in the base and in one pack yields two entries.
		/// </summary>
		private static List<string> GetAllPaths(string pathName) {
			List<string> pathList = new List<string>();

			string path = Utilities.PathUtils.ForceUseForwardSlash(string.Format("{0}/{1}", streamingAssetsSourcePath, pathName));
			if(Directory.Exists(path)) {
				pathList.Add(path);
			}		

			contentPackPathList = GetContentPackPathList();
			foreach(string contentPackPath in contentPackPathList) {
				string modPath = Utilities.PathUtils.ForceUseForwardSlash(string.Format("{0}/{1}", contentPackPath, pathName));
				if(Directory.Exists(modPath)) {
					pathList.Add(modPath);
				}
			}

			return pathList;	
		}

		public static List<string> GetContractPathList() {
			if(contractPathList == null) {
				contractPathList = GetAllPaths("data/contracts");
			}
			return contractPathList;
		}

		public static List<string> GetEventPathList() {
			if(eventPathList == null) {
				eventPathList = GetAllPaths("data/events");
			}
			return eventPathList;
		}

		/// <summary>
		/// Concatenates three folder kinds, so one list may hold base and pack paths for mech,
		/// vehicle and turrets, in that order.
		/// </summary>
		public static List<string> GetUnitPathList() {
			if(unitPathList == null) {
				unitPathList = new List<string>();
				unitPathList.AddRange(GetAllPaths("data/mech"));
				unitPathList.AddRange(GetAllPaths("data/vehicle"));
				unitPathList.AddRange(GetAllPaths("data/turrets"));
			}
			return unitPathList;
		}
	}
}
