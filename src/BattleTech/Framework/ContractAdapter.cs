/*
 * Editor-side component that holds a ContractOverride and works on it: applying it to an encounter
 * layer, generating its units, validating lances and units, and saving it as JSON. Saving chooses
 * a folder and file name, records them and an ID derived from the file name on the override,
 * stores extra data from an ExtraContractData component, and writes the file. The default folder
 * is derived from the contract type's name under contractsFolder.
 */
using System.IO;
using BattleTech.Data;
using ZENVORIA;
using Newtonsoft.Json;
using UnityEngine;
using static Utilities;
using Formatting = Newtonsoft.Json.Formatting;

namespace BattleTech.Framework
{
  public class ContractAdapter : MonoBehaviour
  {
    public ContractOverride contractOverride;

    public static readonly string contractsFolder = "Assets/StreamingAssetsSource/data/contracts/";

    public void ExportContractFromEditor()
    {
    }

    public void GenerateUnits_FROM_EDITOR_ONLY(DataManager dataManager)
    {
      // Both remaining arguments are passed as null.
      this.contractOverride.GenerateUnits(dataManager, null, null);
    }

    public void ApplyContractToLayer(EncounterLayerData encounterLayerData, bool fromEditorApplyButton)
    {
      encounterLayerData.ApplyContractOverride(contractOverride, fromEditorApplyButton);
    }

    /// <summary>
    /// Saves a Contract.
    /// </summary>
    public void SaveContract(bool prompt, string baseFileName)
    {

      ContractTypeValue contractType = contractOverride.ContractTypeValue;
      string folder = contractOverride.folder;

      string filename;
      if (string.IsNullOrEmpty(baseFileName))
        filename = contractOverride.filename;
      else
        filename = baseFileName;

      if (string.IsNullOrEmpty(folder))
      {
        folder = ContractAdapter.GetDefaultFolder(contractType);
      }

      if (string.IsNullOrEmpty(filename))
      {
        filename = ContractTypeEnumeration.GetDefaultTemplateFilename(contractType);
      }

      Directory.CreateDirectory(folder);
      string selectedFile = null;
      if (prompt == false)
      {
        selectedFile = Utilities.PathUtils.EnsureAppendingForwardSlash(folder) + filename;
      }

      if (string.IsNullOrEmpty(selectedFile) == false)
      {
        // Folder and file name are written back onto the override, and its ID becomes the file
        // name without extension, so a file saved as name.json gets ID name.
        folder = contractOverride.folder = Utilities.PathUtils.GetFolderOnly(selectedFile);
        Directory.CreateDirectory(folder);
        contractOverride.filename = Path.GetFileName(selectedFile);
        contractOverride.AssignID(Path.GetFileNameWithoutExtension(contractOverride.filename));
        ExtraContractData extraContractData = GetComponent<ExtraContractData>();
        contractOverride.SaveExtraContractDataFromComponent(extraContractData);
        string json = contractOverride.ToJSON();
        // An existing file at this path is overwritten.
        File.WriteAllText(selectedFile, json);
      }
    }

    public void LoadExtraContractDataFromFile()
    {
    }


    public ContractOverrideValidationResult ValidateLancesAndUnits(int requestedDifficulty)
    {
      return contractOverride.ValidateLancesAndUnits(requestedDifficulty, false);
    }

    /// <summary>
    /// For a type named Rescue this gives contractsFolder followed by "Rescue/"; the formatted path
    /// already ends in a slash.
    /// </summary>
    public static string GetDefaultFolder(ContractTypeValue contractTypeValue)
    {
      return Utilities.PathUtils.EnsureAppendingForwardSlash(string.Format("{0}{1}/", contractsFolder, contractTypeValue.Name));
    }
  }
}
