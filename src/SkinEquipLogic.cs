/*
 * Manages equipment skins: loading or pooling their prefabs, filling a skin set from role
 * defaults, merging several skinned meshes into one renderer with one packed texture, and mapping
 * skin names to extra weapons. PreLoadEquip switches GetEquipObj and RecycleEquipObj to the spawn
 * pool and warms it by spawning and despawning each configured prefab, one every 0.1 s.
 * IsEquipSuit lazily builds a name-to-SkinData dictionary and replaces every slot that is empty,
 * unknown or of the wrong type with the role default. Combine records the meshes it builds, so a
 * later Combine on the same root destroys them and their packed textures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 各种角色皮肤逻辑.
/// </summary>
public class SkinEquipLogic : SingletonNoMono<SkinEquipLogic>
{
    /// <summary>
    /// IsEquipSuit reads the digit after the underscore in each property name as the slot type, so
    /// each property name needs exactly that "_N" suffix.
    /// </summary>
    public  class EquipsSkin
    {
        public EquipsSkin()
        {
            pHat_0      = string.Empty;
            pHead_1     = string.Empty;
            pBody_2     = string.Empty;
            pHand_3     = string.Empty;
            pFeet_4     = string.Empty;
        }

        public string pHat_0 { get; set; }
        public string pHead_1 { get; set; }
        public string pBody_2 { get; set; }
        public string pHand_3 { get; set; }
        public string pFeet_4 { get; set; }
    }
    
    /// <summary>
    /// Each public static field name is a skin name and its value is the weapon name;
    /// ActiveExtraWeapon finds them by reflection.
    /// </summary>
    private class EquipToWeapon
    {
        public static string zzxskin_3hand_Captain1101 = "1101_dp";
    }

    public const string EQUIPPATH = "Prefabs/SkinEquip/";

    /// <summary>
    /// Stays false until PreLoadEquip and is never cleared; an object must be recycled in the same
    /// mode it was obtained in.
    /// </summary>
    private bool mIsUsePool;
    /// <summary>
    /// Doubles as the preload-done flag; an empty list lets PreLoadEquip rebuild it on the next
    /// call.
    /// </summary>
    private List<string> mListPreLoad = new List<string>();

    private Dictionary<string, SkinData> mDicEquip = new Dictionary<string, SkinData>();

    /// <summary>
    /// Only meshes in this set were created here, so only these are destroyed when a root is
    /// re-combined.
    /// </summary>
    private HashSet<Mesh> mCombinedMeshes = new HashSet<Mesh>();

    #region equipSkin
    /// <summary> 预加载装备 </summary>
    public void PreLoadEquip()
    {
        if (mListPreLoad.Count > 0) // 已经加载过一次.
        {
            return;
        }

        List<RoleDefaultSkinData> roleDefault = new List<RoleDefaultSkinData>(ConfigDataT<RoleDefaultSkinData>.dataMap.Values);
        for (int i = 0, count = roleDefault.Count; i < count; i++)
        {
            mListPreLoad.AddRange(roleDefault[i].pDefaultSkin.Values);
        }

        List<SkinData> mlistdata =  new List<SkinData>(ConfigDataT<SkinData>.dataMap.Values);
        for ( int i = 0, count = mlistdata.Count; i < count; i ++ )
        {
            // Skin names already added as role defaults are not added again.
            if (!mListPreLoad.Contains(mlistdata[i].pName))
            {
                mListPreLoad.Add(mlistdata[i].pName);
            }
        }
        // Set before the coroutine starts, so every warm-up spawn goes through the pool.
        mIsUsePool = true;
        GameInterface.Instance.StartCoroutine(DealyPreLoad());
    }

    /// <summary>
    /// Max is read once, so names added later are not warmed; e.g. 50 names take about 5 s after
    /// the end of the first frame.
    /// </summary>
    private IEnumerator DealyPreLoad()
    {
        yield return new WaitForEndOfFrame();
        WaitForSeconds waitTime = new WaitForSeconds(0.1F);
        int i = 0;
        int Max = mListPreLoad.Count;
        while (i < Max)
        {
            GameObject go = GetEquipObj(mListPreLoad[i]);
            RecycleEquipObj(go);
            yield return waitTime;
            i++;
        }
    }

    /// <summary> 获取装备 </summary>
    public GameObject GetEquipObj(string name)
    {
        GameObject go = null;
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        UnityEngine.Object skinObj = null;
        if (mIsUsePool)
        {
            go = GameSpawnManager.Instance.SpawnUI(name, SkinEquipLogic.EQUIPPATH + name, 1).gameObject;
        }
        else
        {
            // A missing prefab makes Resources.Load return null, and the method then returns null.
            skinObj = Resources.Load(SkinEquipLogic.EQUIPPATH + name);
            if (skinObj != null)
            {
                go = UnityEngine.Object.Instantiate(skinObj) as GameObject;
            }
        }

        return go;
    }

    /// <summary> 回收装备 </summary>
    public void RecycleEquipObj(GameObject go)
    {
        if (mIsUsePool)
        {
            if (go != null)
            {
                GameSpawnManager.Instance.DespawnUI(go);
            }
        }
        else
        {
            if (go != null)
            {
                UnityEngine.Object.Destroy(go);
            }
        }
    }

    /// <summary> 初始化皮肤字典 </summary>
    private void InitDicEquip()
    {
        List<int> keys = new List<int>(ConfigDataT<SkinData>.dataMap.Keys);
        for (int i = 0, Max = keys.Count; i < Max; i++)
        {
            // Dictionary.Add throws an ArgumentException if two SkinData entries share the same
            // pName.
            mDicEquip.Add(ConfigDataT<SkinData>.dataMap[keys[i]].pName, ConfigDataT<SkinData>.dataMap[keys[i]]);
        }
    }

    /// <summary> 判断是否是套装 </summary>
    public bool IsEquipSuit(ref EquipsSkin skins, int roldId)
    {
        // Built on first use; if SkinData is empty this retries on every call.
        if (mDicEquip.Count < 1)
        {
            InitDicEquip();
        }

        bool isEquip = true;
        RoleDefaultSkinData def;
        if (!ConfigDataT<RoleDefaultSkinData>.dataMap.TryGetValue(roldId, out def))
        {
            Debug.LogError(string.Format("{0} is not exist in RoleDefaultSkinData", roldId));
            List<int> keys = new List<int>(ConfigDataT<RoleDefaultSkinData>.dataMap.Keys);
            if (keys.Count < 1)
            {
                Debug.LogError("RoleDefaultSkinData isn't contain data");
                return false;
            }

            // An unknown role falls back to whichever entry the dictionary enumerates first, after
            // logging an error.
            def = ConfigDataT<RoleDefaultSkinData>.dataMap[keys[0]];
        }
        
        System.Reflection.PropertyInfo[] infos = skins.GetType().GetProperties();
        {
            string value, type;
            int i = 0;
            for (; i < infos.Length; i++)
            {
                bool isDefault = false;
                // For example "pBody_2" gives "2"; a property name without an underscore would
                // throw IndexOutOfRangeException.
                type = infos[i].Name.Split('_')[1]; // 0:hat   1:head   2:body   3:hand   4:feet
                // A slot set to null throws here, because ToString is called on the value.
                value = infos[i].GetValue(skins, null).ToString();  // 皮肤.
                if (string.IsNullOrEmpty(value) || !mDicEquip.ContainsKey(value))
                {
                    isDefault = true;
                }
                else if (!type.Equals(mDicEquip[value].pEquipType.ToString()))
                {
                    // A known skin whose pEquipType differs from the slot digit, such as a type-3
                    // skin in pBody_2, is treated as absent.
                    isDefault = true;
                }

                if (isDefault)
                {
                    if (def.pDefaultSkin.TryGetValue(type, out value))
                    {
                        infos[i].SetValue(skins, value, null);
                    }
                    else
                    {
                        Debug.LogError(string.Format("RoleDefaultSkinData id={0} isn't contain Key {1} in pDefaultSkin", roldId, type));
                        // The slot keeps its old value; the remaining slots are still checked and
                        // defaulted.
                        isEquip = false;
                        continue;
                    }
                }

            }
        }

        return isEquip;
    }
    #endregion

    /// <summary> 换装 </summary>
    /// <param name="root">装备父节点</param>
    /// <param name="material">要组成的mesh的材质</param>
    /// <param name="newSmr">要组成的装备列表</param>
    public void Combine(Transform root, Material material, List<SkinnedMeshRenderer> newSmr)
    {
        // Vertices are concatenated in newSmr order, and the UV remap loop below walks lstUV in
        // that same order, so both must stay in step.
        List<CombineInstance> lstCombine = new List<CombineInstance>();
        List<Transform> lstBones = new List<Transform>();
        List<Texture2D> lstText = new List<Texture2D>();
        // Includes root itself; bones are matched by name, and the first transform with that name
        // wins.
        Transform[] allChildTransform = root.GetComponentsInChildren<Transform>();
        int width = 0;
        int height = 0;
        int uvCount = 0;
        List<Vector2[]> lstUV = new List<Vector2[]>();
        List<int> lstTexIndex = new List<int>();
        for (int i = 0, Max = newSmr.Count; i < Max; i++)
        {
            for (int j = 0; j < newSmr[i].sharedMesh.subMeshCount; j++)
            {
                CombineInstance ci = new CombineInstance();
                ci.mesh = newSmr[i].sharedMesh;
                ci.subMeshIndex = j;
                lstCombine.Add(ci);
            }

            // 读取该装备的所有uv.
            lstUV.Add(newSmr[i].sharedMesh.uv);
            uvCount += newSmr[i].sharedMesh.uv.Length;
            // The index equals the position this texture is about to take in lstText, which is
            // also its rect's index in the PackTextures result.
            lstTexIndex.Add(newSmr[i].material.mainTexture != null ? lstText.Count : -1);

            if (newSmr[i].material.mainTexture != null)
            {
                // Only renderers with a main texture add a texture; lstTexIndex maps each UV block
                // to its packed rect, or -1 when it has none.
                lstText.Add(newSmr[i].material.mainTexture as Texture2D);
                // Widths and heights are summed to size the atlas; e.g. two 512x512 textures give
                // 1024 by 1024.
                width += newSmr[i].material.mainTexture.width;
                height += newSmr[i].material.mainTexture.height;
            }


            // Need to grab bones for this smr from the original skeleton.
            for (int j = 0, lenBone = newSmr[i].bones.Length; j < lenBone; j++)
            {
                for (int k = 0, length = allChildTransform.Length; k < length; k++)
                {
                    if (!allChildTransform[k].name.Equals(newSmr[i].bones[j].name))
                    {
                        continue;
                    }

                    lstBones.Add(allChildTransform[k]);
                    break;
                }
            }
        }

        // 取消角色原本的装备.
        for (int i = 0, Max = root.childCount; i < Max; i++)
        {
            SkinnedMeshRenderer oldSmr = root.GetChild(i).GetComponent<SkinnedMeshRenderer>();
            if (oldSmr != null)
            {
                // HashSet.Remove returns true only for meshes built here, so prefab meshes are
                // left alone while the earlier mesh and its packed texture are destroyed.
                if (oldSmr.sharedMesh != null && mCombinedMeshes.Remove(oldSmr.sharedMesh))
                {
                    if (oldSmr.sharedMaterial != null && oldSmr.sharedMaterial.mainTexture != null)
                    {
                        GameObject.Destroy(oldSmr.sharedMaterial.mainTexture);
                    }
                    GameObject.Destroy(oldSmr.sharedMesh);
                }
                // Object.Destroy is deferred to the end of the frame, so childCount and
                // GetChild(i) stay valid during this loop.
                GameObject.Destroy(root.GetChild(i).gameObject);
            }
        }




        // 新建mesh.
        GameObject nChild = new GameObject("Mesh");
        nChild.transform.SetParent(root);
        nChild.layer = root.gameObject.layer;
        nChild.transform.localPosition = Vector3.one;
        nChild.transform.localRotation = Quaternion.identity;
        nChild.transform.localScale = Vector3.one;

        SkinnedMeshRenderer newSkinMeshs = nChild.AddComponent<SkinnedMeshRenderer>();
        newSkinMeshs.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        newSkinMeshs.sharedMesh = new Mesh();
        // Registered so the next Combine on this root can destroy it.
        mCombinedMeshes.Add(newSkinMeshs.sharedMesh);
        // mergeSubMeshes true yields one submesh drawn with one material; useMatrices false keeps
        // the vertices in mesh space.
        newSkinMeshs.sharedMesh.CombineMeshes(lstCombine.ToArray(), true, false); //marge mesh
        newSkinMeshs.bones = lstBones.ToArray();
        newSkinMeshs.material = material;
        Texture2D newText = new Texture2D(get2Pow(width), get2Pow(height));//合并Mesh UV使用的同一个Texture2D
        // The returned rects are in 0..1 UV space, one per lstText entry in the same order, with
        // no padding.
        Rect[] uvs = newText.PackTextures(lstText.ToArray(), 0);
        Vector2[] nowUV = new Vector2[uvCount];
        int n = 0;
        for (int i = 0; i < lstUV.Count; i++)
        {
            for (int j = 0, count = lstUV[i].Length; j < count; j++)
            {
                // -1 marks a renderer without a main texture, whose UVs are copied unchanged.
                int t = lstTexIndex[i];
                if (t < 0)
                {
                    nowUV[n] = lstUV[i][j];
                    n++;
                    continue;
                }
                // Maps the UV into its packed rect; e.g. xMin 0.5 and xMax 1 turn u = 0.5 into
                // 0.75.
                nowUV[n].x = Mathf.Lerp(uvs[t].xMin, uvs[t].xMax, lstUV[i][j].x);
                nowUV[n].y = Mathf.Lerp(uvs[t].yMin, uvs[t].yMax, lstUV[i][j].y);
                n++;
            }
        }
        // The material getter returns the renderer's own instance, so the passed-in material keeps
        // its texture.
        newSkinMeshs.material.mainTexture = newText;
        if ( newSkinMeshs.material.HasProperty("_EmissionMap"))
        {
            newSkinMeshs.material.SetTexture("_EmissionMap", newText);      
        }

        // Assigned after CombineMeshes created the vertices; its length must equal the mesh's
        // vertex count.
        newSkinMeshs.sharedMesh.uv = nowUV;
    }

    /// <summary> 获取2次幂的值. </summary>
    private int get2Pow(int into)
    {
        // Returns the smallest power of two strictly greater than the input, capped at 1024: 0
        // gives 2, 512 gives 1024, and 3000 gives 1024.
        int i = 1;
        for (int j = 0; j < 10; j++)
        {
            i *= 2;
            if (i > into)
            {
                break;
            }
        }
        return i;
    }

    /// <summary> 返回角色装备需要替换的武器名字. </summary>
    public List<string> ActiveExtraWeapon(EquipsSkin curSkin)
    {
        List<string> weaponName = new List<string>();

        Type te  = typeof(EquipToWeapon);
        System.Reflection.MemberInfo[] infos = te.GetMembers(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
        System.Reflection.PropertyInfo[] skins = curSkin.GetType().GetProperties();

        for (int i = 0, iMax = infos.Length; i < iMax; i++)
        {
            for (int j = 0; j < skins.Length; j++)
            {
                // Every slot is compared, so a skin present in two slots adds its weapon twice.
                if (infos[i].Name.Equals(skins[j].GetValue(curSkin, null).ToString()))
                {
                    weaponName.Add(te.GetField(infos[i].Name).GetValue (null).ToString());
                }
            }
        }

        return weaponName;
    }
}
