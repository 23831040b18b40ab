/*
 * Turns a source mesh into a flat-shaded copy in which every triangle corner has its own vertex,
 * and bakes a colour into each corner from tint, main and second textures, lightmap, indirect
 * lighting, ambient occlusion and displacement. Displacement, indirect lighting and ambient
 * occlusion are computed first on a shared-vertex copy made by CopyMeshAsOrigianl. Each result is
 * then unrolled into triangle-corner order so that it lines up with the vertex numbering
 * CopyMeshAsFlat produces. The flat mesh is coloured triangle by triangle, displacement is folded
 * into the colours, and the colours are converted when the project uses linear colour space.
 * Submeshes may then be merged and channels stripped. Settings, per-submesh flags and texture
 * tables come from static members of the partial class, and Cleanup runs before the mesh is
 * returned.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Rendering;

using System;


namespace VacuumShaders.MeshMaterializer
{
  public static partial class MMGenerator
  {
    //------------------------FUNCTIONS
    static Mesh GenerateFlat(ref Mesh _originalMesh)
    {
      //Get vertices, normals ...
      Mesh newMesh = null;

      // These stay null unless their feature is enabled; later code reads them only inside the
      // matching enabled checks.
      Color[] indirectLightingColors = null;
      Color[] aoColors = null;

      // Filled by GenerateDisplace with one value per source vertex, along with the largest value,
      // which later serves as the divisor when displacement is stored as a colour.
      float[] displaceData = null;
      float displaceDataMax = 0;

      //Create mesh copy if vertex displacement, indirect lighting or ambient occlusion is used
      if (mmMeshDisplace.isEnabled || mmIndirectLighting.isEnabled || mmAmbientOcclusion.isEnabled)
      {
        // A working copy is only needed when one of these three features must analyse the
        // shared-vertex mesh; otherwise newMesh stays null until the flat copy is built.
        newMesh = CopyMeshAsOrigianl(ref _originalMesh);
      }

      //Calculate displace data
      if (mmMeshDisplace.isEnabled)
      {
        // The values are indexed by the source mesh's vertex indices, as the triangle walk below
        // shows.
        GenerateDisplace(newMesh, ref displaceData, ref displaceDataMax);

        //Convert them to FLAT structure if needed
        if (mmMeshDisplace.saveType == MMData_MeshDisplace.SAVE_TYPE.SaveToColor || mmMeshDisplace.saveType == MMData_MeshDisplace.SAVE_TYPE.DisplaceVertexAndSaveToColor)
        {
          // Unrolls to one value per triangle corner, in the same submesh and triangle order
          // CopyMeshAsFlat uses to number its new vertices. Example: triangles (0,1,2) and (2,1,3)
          // give d0,d1,d2,d2,d1,d3, so flat vertex 3 reads d2. For any other save type the data
          // keeps its per-source-vertex layout, and it is not read again.
          List<float> displaceFlat = new List<float>();
          for (int k = 0; k < _originalMesh.subMeshCount; k++)
          {
            int[] inds = _originalMesh.GetTriangles(k);
            for (int t = 0; t < inds.Length; t += 3)
            {
              displaceFlat.Add(displaceData[inds[t]]);
              displaceFlat.Add(displaceData[inds[t + 1]]);
              displaceFlat.Add(displaceData[inds[t + 2]]);
            }
          }

          displaceData = displaceFlat.ToArray();
        }
      }


      //Calculate indirect lighting
      if (mmIndirectLighting.isEnabled)
      {
        bool recalculated = false;
        // Indirect lighting needs one normal per vertex, so normals are rebuilt when they are
        // missing or their count does not match the vertex count.
        if(newMesh.normals == null || newMesh.normals.Length != newMesh.vertices.Length)
        {
          recalculated = true;
          newMesh.RecalculateNormals();
        }

        indirectLightingColors = GenerateIndirectLighting(newMesh.vertices, newMesh.normals, renderer.transform, mmIndirectLighting);

        // Rebuilt normals are dropped again so the flat copy inherits the source's lack of normals
        // rather than computed ones.
        if (recalculated)
        {
          newMesh.normals = null;
        }

        //Convert them to FLAT structure
        List<Color> indirectLightingFlat = new List<Color>();
        // Same corner-order unrolling as for displacement, so entry i belongs to flat vertex i.
        for (int k = 0; k < _originalMesh.subMeshCount; k++)
        {
          int[] inds = _originalMesh.GetTriangles(k);
          for (int t = 0; t < inds.Length; t += 3)
          {
            // Smooth keeps each corner's colour; any other sampling averages the three so the face
            // gets one colour. Example: 0.3, 0.6 and 0.9 give 0.6 on all corners. Color addition
            // includes alpha, so alpha is averaged too.
            if (mmIndirectLighting.samplingType == MMData_IndirectLighting.SAMPLING_TYPE.Smooth)
            {
              indirectLightingFlat.Add(indirectLightingColors[inds[t]]);
              indirectLightingFlat.Add(indirectLightingColors[inds[t + 1]]);
              indirectLightingFlat.Add(indirectLightingColors[inds[t + 2]]);
            }
            else
            {
              Color avarage = indirectLightingColors[inds[t]] + indirectLightingColors[inds[t + 1]] + indirectLightingColors[inds[t + 2]];
              avarage /= 3;

              indirectLightingFlat.Add(avarage);
              indirectLightingFlat.Add(avarage);
              indirectLightingFlat.Add(avarage);
            }
          }
        }

        indirectLightingColors = indirectLightingFlat.ToArray();
      }

      //Calculate ambient occlusion
      if (mmAmbientOcclusion.isEnabled)
      {
        // Ambient occlusion is copied per corner without averaging here; how the three corners are
        // combined is decided later by its own sampling type.
        aoColors = GenerateMeshAmbientOcclusion(newMesh, renderer.transform, mmAmbientOcclusion);

        //Convert them to FLAT structure
        List<Color> aoFlat = new List<Color>();
        for (int k = 0; k < _originalMesh.subMeshCount; k++)
        {
          int[] inds = _originalMesh.GetTriangles(k);
          for (int t = 0; t < inds.Length; t += 3)
          {
            aoFlat.Add(aoColors[inds[t]]);
            aoFlat.Add(aoColors[inds[t + 1]]);
            aoFlat.Add(aoColors[inds[t + 2]]);
          }
        }

        aoColors = aoFlat.ToArray();
      }

      //Create flat mesh
      if(mmMeshDisplace.isEnabled || mmIndirectLighting.isEnabled || mmAmbientOcclusion.isEnabled)
      {
        // The flat mesh is built from the working copy so any changes made on it carry over; the
        // working copy is then destroyed immediately because nothing else refers to it. The
        // caller's mesh is never destroyed.
        Mesh unflattened = newMesh;
        newMesh = CopyMeshAsFlat(ref unflattened);
        UnityEngine.Object.DestroyImmediate(unflattened);
      }
      else
      {
        // Without a working copy the caller's mesh is flattened directly.
        newMesh = CopyMeshAsFlat(ref _originalMesh);
      }
      newMesh.name = CorrectName(_originalMesh.name);

      //Copy uvs and colors
      Vector2[] oldUvs = newMesh.uv;
      // These arrays are read from the flat mesh, so flat vertex indices from the loop below index
      // them directly.
      Vector2[] oldUv2s = newMesh.uv2;
      Color[] oldColors = newMesh.colors;

      // Lightmap sampling needs a second UV set with one entry per vertex. If that set is missing
      // and readLightmapUsingUV1 is set, the first UV set is used instead. When no usable set
      // exists, the shared lightmap flag itself is cleared rather than a local copy.
      if (mmLightmap.isEnabled)
      {
        if (newMesh.uv2 == null || newMesh.uv2.Length != newMesh.vertexCount)
        {
          if (mmLightmap.readLightmapUsingUV1)
          {
            if (newMesh.uv == null || newMesh.uv.Length != newMesh.vertexCount)
            {
              mmLightmap.isEnabled = false;
            }
            else
            {
              oldUv2s = newMesh.uv;
            }
          }
          else
          {
            mmLightmap.isEnabled = false;
          }
        }
      }
      //------------------------

      //Create new colors
      List<Color> newColors = new List<Color>();

      // Working values reused for every triangle: corner indices, per-corner colour stages,
      // transformed UVs and saved alphas.
      int sUV_1;

      int sUV_2, sUV_3;

      Color[] c1;

      Color[] s_1_0;

      Color[] lightmap;

      Color[] ao;
      Color[] sIndirect;

      Color s_col_1_XXX, s_col_2_XXX, s_col_3_XXX;

      float s_1_A_X, s_2_A_X, s_3_A_X;
      Vector2 s_uv_1;
      Vector2 s_uv_2, s_uv_3;

      Color s_col_2_X, s_col_2_XX, s_col_2_3;

      float s_2_A_0, s_2_A_1, s_2_A_2;

      bool userSecondTexture;

      int[] processed;
      int vid;

      // The flat mesh numbers vertices consecutively across submeshes, and three colours are
      // appended per triangle, so newColors[i] always belongs to vertex i. Example: if submesh 0
      // has two triangles (vertices 0 to 5), the first triangle of submesh 1 uses 6, 7 and 8 while
      // newColors already holds six entries.
      for (int k = 0; k < newMesh.subMeshCount; k++)
      {
        int[] inds = newMesh.GetTriangles(k);
        for (int t = 0; t < inds.Length; t += 3)
        {
          // Corner indices into the flat arrays and the unrolled indirect lighting and ambient
          // occlusion arrays.
          sUV_1 = inds[t];
          sUV_2 = inds[t + 1];
          sUV_3 = inds[t + 2];

          //Optimize new mesh colors count----------------------------------------------------------------------
          //No need to add new vertex data if source surface is not textured, tinted, displaced
          if (perSubMeshData[k].tintColor == false && perSubMeshData[k].mainTexture == false && mmMeshMainTexture.includeVertexColor == false)
          {
            // The shortcut applies only when the submesh is untextured and untinted, vertex colour
            // is not included, displacement is not written to colour for it, and no lighting stage
            // is active.
            if (perSubMeshData[k].displace == false || (mmMeshDisplace.saveType != MMData_MeshDisplace.SAVE_TYPE.DisplaceVertexAndSaveToColor && mmMeshDisplace.saveType != MMData_MeshDisplace.SAVE_TYPE.SaveToColor))
            {
              if (mmAmbientOcclusion.isEnabled == false && mmIndirectLighting.isEnabled == false && mmLightmap.isEnabled == false)
              {
                // The default colour is still added three times so the one-colour-per-vertex
                // alignment holds before continue.
                newColors.Add(mmSurfaceInfo.defaultColor);
                newColors.Add(mmSurfaceInfo.defaultColor);
                newColors.Add(mmSurfaceInfo.defaultColor);
                continue;
              }
            }
          }
          //--------------------------------------------------------


          //Reset array values
          c1 = new Color[3] { Color.white, Color.white, Color.white };

          // Every stage starts at white so a source that is absent leaves the product unchanged,
          // and white is what GetShaderColor receives for disabled stages.
          s_1_0 = new Color[3] { Color.white, Color.white, Color.white };

          lightmap = new Color[3] { Color.white, Color.white, Color.white };

          ao = new Color[3] { Color.white, Color.white, Color.white };
          sIndirect = new Color[3] { Color.white, Color.white, Color.white };


          //-----------------------------TINT COLOR
          if (mmMeshMainTexture.isEnabled == true)
          {
            if (mmMeshMainTexture.includeVertexColor == true)
            {
              // Vertex colours are sampled per corner according to the texture sampling type.
              // Their alpha is then forced to 1, so vertex alpha only reaches the result through
              // the alpha and blend modes below.
              GetSampledColor(((int)mmMeshMainTexture.samplingType)
                , oldColors[sUV_1], oldColors[sUV_2], oldColors[sUV_3]
                , out s_col_1_XXX, out s_col_2_XXX, out s_col_3_XXX);

              s_col_1_XXX.a = s_col_2_XXX.a = s_col_3_XXX.a = 1;

              c1[0] *= s_col_1_XXX;
              c1[1] *= s_col_2_XXX;
              c1[2] *= s_col_3_XXX;
            }

            //Sample from tint color
            if (string.IsNullOrEmpty(mmMeshMainTexture.colorName) == false && perSubMeshData[k].tintColor == true)
            {
              // Tint colours are stored per submesh, so every corner of the triangle gets the same
              // factor.
              c1[0] *= tintColors[k];
              c1[1] *= tintColors[k];
              c1[2] *= tintColors[k];
            }

            //Sample from main texture
            if (perSubMeshData[k].mainTexture == true)
            {
              s_1_A_X = 0;
              s_2_A_X = 0;
              s_3_A_X = 0;

              // UVs are scaled and then offset. Example: scale (2,2), offset (0.5,0) and uv
              // (0.25,0.5) give (1.0,1.0). mainTexturesIDs maps the submesh to its slot in the
              // texture tables.
              s_uv_1 = Vector2.Scale(mainTextures_Scale[mainTexturesIDs[k]], oldUvs[sUV_1]) + mainTextures_Offset[mainTexturesIDs[k]];
              s_uv_2 = Vector2.Scale(mainTextures_Scale[mainTexturesIDs[k]], oldUvs[sUV_2]) + mainTextures_Offset[mainTexturesIDs[k]];
              s_uv_3 = Vector2.Scale(mainTextures_Scale[mainTexturesIDs[k]], oldUvs[sUV_3]) + mainTextures_Offset[mainTexturesIDs[k]];

              GetSampledTexture(((int)mmMeshMainTexture.samplingType), mainTextures[mainTexturesIDs[k]]
                , s_uv_1, s_uv_2, s_uv_3
                , out s_1_0[0], out s_1_0[1], out s_1_0[2]);

              // The main texture alphas are saved before blending, because several blend modes
              // overwrite s_1_0, including its alpha.
              s_1_A_X = s_1_0[0].a;
              s_2_A_X = s_1_0[1].a;
              s_3_A_X = s_1_0[2].a;

              //---------------------SECOND TEXTURE 
              s_col_2_X = Color.clear;
              s_col_2_XX = Color.clear;
              s_col_2_3 = Color.clear;

              s_2_A_0 = 0;
              s_2_A_1 = 0;
              s_2_A_2 = 0;

              if (string.IsNullOrEmpty(mmMeshMainTexture.texture_2_Name) == false && perSubMeshData[k].secondTexture == true)
              {
                // The second texture has its own scale and offset tables, indexed through
                // secondTexturesIDs.
                s_uv_1 = Vector2.Scale(secondTextures_Scale[secondTexturesIDs[k]], oldUvs[sUV_1]) + secondTextures_Offset[secondTexturesIDs[k]];
                s_uv_2 = Vector2.Scale(secondTextures_Scale[secondTexturesIDs[k]], oldUvs[sUV_2]) + secondTextures_Offset[secondTexturesIDs[k]];
                s_uv_3 = Vector2.Scale(secondTextures_Scale[secondTexturesIDs[k]], oldUvs[sUV_3]) + secondTextures_Offset[secondTexturesIDs[k]];

                GetSampledTexture((int)mmMeshMainTexture.samplingType
                  , secondTextures[secondTexturesIDs[k]]
                  , s_uv_1, s_uv_2, s_uv_3
                  , out s_col_2_X, out s_col_2_XX, out s_col_2_3);

                s_2_A_0 = s_col_2_X.a;
                s_2_A_1 = s_col_2_XX.a;
                s_2_A_2 = s_col_2_3.a;

                //-------------------------BLENDING OF TEXTURES
                switch (mmMeshMainTexture.texture_2_blendType)
                {
                  case MMData_MeshTextureAndColor.BLEND_TYPE.Add:
                    {
                      // Colour addition includes alpha and is not clamped here, so sums can exceed
                      // 1.
                      s_1_0[0] += s_col_2_X;
                      s_1_0[1] += s_col_2_XX;
                      s_1_0[2] += s_col_2_3;

                      break;
                    }
                  case MMData_MeshTextureAndColor.BLEND_TYPE.Multiply:
                    {
                      // Multiplying also multiplies alpha by the second texture's alpha.
                      s_1_0[0] *= s_col_2_X;
                      s_1_0[1] *= s_col_2_XX;
                      s_1_0[2] *= s_col_2_3;

                      break;
                    }
                  case MMData_MeshTextureAndColor.BLEND_TYPE.Decal:
                    {
                      // The second texture is laid over the main one by its own alpha: alpha 1
                      // shows only the second texture, and alpha 0 keeps the main one.
                      s_1_0[0] = Color.Lerp(s_1_0[0], s_col_2_X, s_col_2_X.a);
                      s_1_0[1] = Color.Lerp(s_1_0[1], s_col_2_XX, s_col_2_XX.a);
                      s_1_0[2] = Color.Lerp(s_1_0[2], s_col_2_3, s_col_2_3.a);

                      break;
                    }
                  case MMData_MeshTextureAndColor.BLEND_TYPE.Detail:
                    {
                      // The second texture is doubled first, so a 0.5 grey leaves the main colour
                      // unchanged. Example: 0.4 times 0.5 times 2 gives 0.4.
                      s_1_0[0] *= s_col_2_X * 2;
                      s_1_0[1] *= s_col_2_XX * 2;
                      s_1_0[2] *= s_col_2_3 * 2;

                      break;
                    }
                  case MMData_MeshTextureAndColor.BLEND_TYPE.MainTextureAlpha:
                    {
                      // The lerp runs from second to main by main alpha, so opaque main texels
                      // keep the main colour and transparent ones show the second texture.
                      s_1_0[0] = Color.Lerp(s_col_2_X, s_1_0[0], s_1_A_X);
                      s_1_0[1] = Color.Lerp(s_col_2_XX, s_1_0[1], s_2_A_X);
                      s_1_0[2] = Color.Lerp(s_col_2_3, s_1_0[2], s_3_A_X);

                      break;
                    }
                  case MMData_MeshTextureAndColor.BLEND_TYPE.MainTextureAlphaInvert:
                    {
                      s_1_0[0] = Color.Lerp(s_1_0[0], s_col_2_X, s_1_A_X);
                      s_1_0[1] = Color.Lerp(s_1_0[1], s_col_2_XX, s_2_A_X);
                      s_1_0[2] = Color.Lerp(s_1_0[2], s_col_2_3, s_3_A_X);

                      break;
                    }
                  case MMData_MeshTextureAndColor.BLEND_TYPE.SecondTextureAlpha:
                    {
                      // These modes use the per-texel second alpha saved earlier rather than the
                      // blended result.
                      s_1_0[0] = Color.Lerp(s_1_0[0], s_col_2_X, s_2_A_0);
                      s_1_0[1] = Color.Lerp(s_1_0[1], s_col_2_XX, s_2_A_1);
                      s_1_0[2] = Color.Lerp(s_1_0[2], s_col_2_3, s_2_A_2);

                      break;
                    }
                  case MMData_MeshTextureAndColor.BLEND_TYPE.SecondTextureAlphaInvert:
                    {
                      s_1_0[0] = Color.Lerp(s_col_2_X, s_1_0[0], s_2_A_0);
                      s_1_0[1] = Color.Lerp(s_col_2_XX, s_1_0[1], s_2_A_1);
                      s_1_0[2] = Color.Lerp(s_col_2_3, s_1_0[2], s_2_A_2);

                      break;
                    }
                  case MMData_MeshTextureAndColor.BLEND_TYPE.VertexColorAlpha:
                    {
                      // Blend weights come from the unflattened vertex colour alphas at each
                      // corner.
                      s_1_0[0] = Color.Lerp(s_1_0[0], s_col_2_X, oldColors[sUV_1].a);
                      s_1_0[1] = Color.Lerp(s_1_0[1], s_col_2_XX, oldColors[sUV_2].a);
                      s_1_0[2] = Color.Lerp(s_1_0[2], s_col_2_3, oldColors[sUV_3].a);

                      break;
                    }
                  case MMData_MeshTextureAndColor.BLEND_TYPE.VertexColorAlphaInvert:
                    {
                      s_1_0[0] = Color.Lerp(s_col_2_X, s_1_0[0], oldColors[sUV_1].a);
                      s_1_0[1] = Color.Lerp(s_col_2_XX, s_1_0[1], oldColors[sUV_2].a);
                      s_1_0[2] = Color.Lerp(s_col_2_3, s_1_0[2], oldColors[sUV_3].a);

                      break;
                    }
                }
              }

              // Only the property name is checked here; each alpha mode also requires the
              // submesh's own second-texture flag.
              userSecondTexture = string.IsNullOrEmpty(mmMeshMainTexture.texture_2_Name) ? false : true;

              // The chosen mode sets the alpha that will be multiplied into c1, overriding
              // whatever the blend step left in s_1_0.
              switch (mmMeshMainTexture.alpha)
              {
                case MMData_MeshTextureAndColor.ALPHA.One:
                  {
                    s_1_0[2].a = s_1_0[1].a = s_1_0[0].a = 1;

                    break;
                  }
                case MMData_MeshTextureAndColor.ALPHA.Zero:
                  {
                    s_1_0[2].a = s_1_0[1].a = s_1_0[0].a = 0;

                    break;
                  }
                case MMData_MeshTextureAndColor.ALPHA.MainTextureAlpha:
                  {
                    s_1_0[0].a = s_1_A_X;
                    s_1_0[1].a = s_2_A_X;
                    s_1_0[2].a = s_3_A_X;

                    break;
                  }
                case MMData_MeshTextureAndColor.ALPHA.MainTextureAlphaInvert:
                  {
                    s_1_0[0].a = 1 - s_1_A_X;
                    s_1_0[1].a = 1 - s_2_A_X;
                    s_1_0[2].a = 1 - s_3_A_X;

                    break;
                  }
                case MMData_MeshTextureAndColor.ALPHA.SeconTextureAlpha:
                  {
                    // Without a second texture on this submesh these modes give alpha 0.
                    s_1_0[0].a = userSecondTexture && perSubMeshData[k].secondTexture ? s_2_A_0 : 0;
                    s_1_0[1].a = userSecondTexture && perSubMeshData[k].secondTexture ? s_2_A_1 : 0;
                    s_1_0[2].a = userSecondTexture && perSubMeshData[k].secondTexture ? s_2_A_2 : 0;

                    break;
                  }
                case MMData_MeshTextureAndColor.ALPHA.SeconTextureAlphaInvert:
                  {
                    s_1_0[0].a = userSecondTexture && perSubMeshData[k].secondTexture ? 1 - s_2_A_0 : 0;
                    s_1_0[1].a = userSecondTexture && perSubMeshData[k].secondTexture ? 1 - s_2_A_1 : 0;
                    s_1_0[2].a = userSecondTexture && perSubMeshData[k].secondTexture ? 1 - s_2_A_2 : 0;

                    break;
                  }
                case MMData_MeshTextureAndColor.ALPHA.BlendAdd:
                  {
                    s_1_0[0].a += userSecondTexture && perSubMeshData[k].secondTexture ? s_2_A_0 : 0;
                    s_1_0[1].a += userSecondTexture && perSubMeshData[k].secondTexture ? s_2_A_1 : 0;
                    s_1_0[2].a += userSecondTexture && perSubMeshData[k].secondTexture ? s_2_A_2 : 0;

                    break;
                  }
                case MMData_MeshTextureAndColor.ALPHA.BlendMultiply:
                  {
                    // With no second texture the factor is 1, so the blended alpha is kept.
                    s_1_0[0].a *= userSecondTexture && perSubMeshData[k].secondTexture ? s_2_A_0 : 1;
                    s_1_0[1].a *= userSecondTexture && perSubMeshData[k].secondTexture ? s_2_A_1 : 1;
                    s_1_0[2].a *= userSecondTexture && perSubMeshData[k].secondTexture ? s_2_A_2 : 1;

                    break;
                  }
                case MMData_MeshTextureAndColor.ALPHA.BlendDecal:
                  {
                    if (userSecondTexture && perSubMeshData[k].secondTexture == true)
                    {
                      // The alpha is lerped from main alpha towards second alpha, using the second
                      // alpha as the weight. Example: main 0.2 and second 0.5 give 0.35. With no
                      // second texture the blended alpha is left as it is.
                      s_1_0[0].a = Mathf.Lerp(s_1_A_X, s_2_A_0, s_2_A_0);
                      s_1_0[1].a = Mathf.Lerp(s_2_A_X, s_2_A_1, s_2_A_1);
                      s_1_0[2].a = Mathf.Lerp(s_3_A_X, s_2_A_2, s_2_A_2);
                    }

                    break;
                  }
                case MMData_MeshTextureAndColor.ALPHA.VertexAlpha:
                  {
                    s_1_0[0].a = oldColors[sUV_1].a;
                    s_1_0[1].a = oldColors[sUV_2].a;
                    s_1_0[2].a = oldColors[sUV_3].a;

                    break;
                  }
                case MMData_MeshTextureAndColor.ALPHA.VertexAlphaInvert:
                  {
                    s_1_0[0].a = 1 - oldColors[sUV_1].a;
                    s_1_0[1].a = 1 - oldColors[sUV_2].a;
                    s_1_0[2].a = 1 - oldColors[sUV_3].a;

                    break;
                  }
              }

              // The final corner colour is vertex colour times tint times the blended texture,
              // with alpha included in the product.
              c1[0] *= s_1_0[0];
              c1[1] *= s_1_0[1];
              c1[2] *= s_1_0[2];
            }
          }

          //--------------------LIGHTMAP
          if (mmLightmap.isEnabled == true)
          {
            // The x and y components scale the lightmap UV and z and w offset it. Example: scale
            // (0.5,0.5), offset (0.25,0) and uv (1,1) give (0.75,0.5).
            s_uv_1 = new Vector2(lightMapTextureOffset.x * oldUv2s[sUV_1].x + lightMapTextureOffset.z
            , lightMapTextureOffset.y * oldUv2s[sUV_1].y + lightMapTextureOffset.w);

            s_uv_2 = new Vector2(lightMapTextureOffset.x * oldUv2s[sUV_2].x + lightMapTextureOffset.z
            , lightMapTextureOffset.y * oldUv2s[sUV_2].y + lightMapTextureOffset.w);

            s_uv_3 = new Vector2(lightMapTextureOffset.x * oldUv2s[sUV_3].x + lightMapTextureOffset.z
            , lightMapTextureOffset.y * oldUv2s[sUV_3].y + lightMapTextureOffset.w);

            GetSampledTexture(((int)mmLightmap.samplingType), lightMapTexture
              , s_uv_1, s_uv_2, s_uv_3
              , out lightmap[0], out lightmap[1], out lightmap[2]);

            // Each raw lightmap sample passes through DecodeLightmap before GetShaderColor
            // combines it.
            lightmap[0] = DecodeLightmap(lightmap[0]);
            lightmap[1] = DecodeLightmap(lightmap[1]);
            lightmap[2] = DecodeLightmap(lightmap[2]);

          }

          //------------------INDIRECT LIGHTING
          if (mmIndirectLighting.isEnabled == true)
          {
            // Corner values are already in flat order; the sampling type decides how the three are
            // combined per corner.
            GetSampledColor((int)mmIndirectLighting.samplingType, indirectLightingColors[sUV_1], indirectLightingColors[sUV_2], indirectLightingColors[sUV_3], out sIndirect[0], out sIndirect[1], out sIndirect[2]);
          }

          //-------------------AMBIENT OCCLUSION
          if (mmAmbientOcclusion.isEnabled == true)
          {
            GetSampledColor((int)mmAmbientOcclusion.samplingType, aoColors[sUV_1], aoColors[sUV_2], aoColors[sUV_3], out ao[0], out ao[1], out ao[2]);
          }


          // GetShaderColor merges the four stages per corner; adding exactly three colours keeps
          // newColors aligned with the flat vertices.
          newColors.Add(GetShaderColor(ref c1[0], ref lightmap[0], ref sIndirect[0], ref ao[0]));
          newColors.Add(GetShaderColor(ref c1[1], ref lightmap[1], ref sIndirect[1], ref ao[1]));
          newColors.Add(GetShaderColor(ref c1[2], ref lightmap[2], ref sIndirect[2], ref ao[2]));
        }
      }

      //Add displace data in color
      if (mmMeshDisplace.isEnabled)
      {
        if (mmMeshDisplace.saveType == MMData_MeshDisplace.SAVE_TYPE.SaveToColor || mmMeshDisplace.saveType == MMData_MeshDisplace.SAVE_TYPE.DisplaceVertexAndSaveToColor)
        {

          // Marks flat vertices already scaled so that none is scaled twice. At this point
          // displaceData is in corner order, so it is indexed by flat vertex id like newColors.
          processed = new int[newMesh.vertexCount];
          for (int k = 0; k < newMesh.subMeshCount; k++)
          {
            int[] inds = newMesh.GetTriangles(k);

            // Only submeshes flagged for displacement have their colours scaled; the others keep
            // the colours computed above.
            if (perSubMeshData[k].displace == true)
            {
              for (int t = 0; t < inds.Length; t++)
              {
                vid = inds[t];

                if (processed[vid] == 0)
                {
                  // Values are normalised by the largest displacement. Example: 0.3 with a maximum
                  // of 1.2 stores 0.25. Channel RGB scales RGB and leaves alpha; otherwise only
                  // alpha is scaled.
                  var val = displaceData[vid] / displaceDataMax;

                  if (mmMeshDisplace.saveChannel == MMData_MeshDisplace.SAVE_CHANNEL.RGB)
                  {
                    newColors[vid] *= new Color(val, val, val, 1);
                  }
                  else
                  {
                    newColors[vid] *= new Color(1, 1, 1, val);
                  }

                  processed[vid] = 1;
                }
              }
            }
          }
        }
      }

      // In linear colour space the baked colours are converted from gamma, for example 0.5 becomes
      // about 0.214. Only RGB changes, so displacement stored in RGB is converted too, while
      // values stored in alpha pass through unchanged.
      if (QualitySettings.activeColorSpace == ColorSpace.Linear)
      {
        for (int k = 0; k < newColors.Count; k++)
        {
          newColors[k] = newColors[k].linear;
        }
      }

      // Assigned as a whole array, whose length equals the flat vertex count because of the
      // alignment kept above.
      newMesh.colors = newColors.ToArray();

      //Remove submeshes
      if (mmSurfaceInfo.forceOneSubMaterial == true && newMesh.subMeshCount > 1)
      {
        // Merging happens after colouring because the colour loop relies on the per-submesh flags
        // and tables.
        RemoveSubMeshes(ref newMesh);
      }

      //Optimize mesh on export - remove unnecessary mesh data
      if (mmOptimize != null && mmOptimize.isEnabled == true)
      {
        // Each cleared channel is removed from the returned mesh; clearing colours also drops
        // everything baked above.
        if (mmOptimize.saveUV == false)
        {
          newMesh.uv = null;
        }
        if (mmOptimize.saveUV2 == false)
        {
          newMesh.uv2 = null;
        }
        if (mmOptimize.saveNormal == false)
        {
          newMesh.normals = null;
        }
        if (mmOptimize.saveTangent == false)
        {
          newMesh.tangents = null;
        }
        if (mmOptimize.saveColor == false)
        {
          newMesh.colors = null;
        }
        if (mmOptimize.saveSkin == false)
        {
          // Bind poses and bone weights are cleared together.
          newMesh.bindposes = null;
          newMesh.boneWeights = null;
        }
      }

      // Cleanup is called after all shared tables have been used.
      Cleanup();

      //--------------------
      return newMesh;
    }

    /// <summary>
    /// Copies every channel into a new mesh with the same vertex order and triangle indices, so
    /// data computed on the copy can be indexed with the source mesh's indices. HideAndDontSave
    /// keeps the copy out of the hierarchy, and it is not saved with the scene.
    /// </summary>
    static Mesh CopyMeshAsOrigianl(ref Mesh _mesh)
    {
      Mesh _meshNew = new Mesh();
      // The submesh count is set before SetTriangles so that each submesh index k exists on the
      // new mesh.
      _meshNew.subMeshCount = _mesh.subMeshCount;
      _meshNew.hideFlags = HideFlags.HideAndDontSave;

      //Copy vertices and normals
      Vector3[] verts = _mesh.vertices;
      Vector3[] normals = _mesh.normals;
      Vector4[] tangents = _mesh.tangents;

      Vector2[] uv = _mesh.uv;
      Vector2[] uv2 = _mesh.uv2;
      Vector2[] uv3 = _mesh.uv3;
      Vector2[] uv4 = _mesh.uv4;

      Color[] colors = _mesh.colors;

      BoneWeight[] weights = _mesh.boneWeights;


      //Copy new mesh
      _meshNew.vertices = verts;
      // Vertices are assigned first, because Unity checks triangle indices against the current
      // vertex count when triangles are set.
      for (int k1 = 0; k1 < _mesh.subMeshCount; k1++)
      {
        _meshNew.SetTriangles(_mesh.GetTriangles(k1), k1);
      }

      _meshNew.normals = normals;
      _meshNew.tangents = tangents;
      _meshNew.uv = uv;
      _meshNew.uv2 = uv2;
      _meshNew.uv3 = uv3;
      _meshNew.uv4 = uv4;
      _meshNew.colors = colors;
      // Bind poses are copied with the weights so a skinned source keeps its skinning data.
      _meshNew.bindposes = _mesh.bindposes;
      _meshNew.boneWeights = weights;

      return _meshNew;
    }

    /// <summary>
    /// Builds a mesh with three unshared vertices per triangle. Vertices are numbered in submesh
    /// order and then triangle order, which is the corner order the unrolled arrays in GenerateFlat
    /// rely on. Colours are copied per corner unchanged, while normals are replaced by one averaged
    /// normal per face.
    /// </summary>
    static Mesh CopyMeshAsFlat(ref Mesh _mesh)
    {
      //Get old mesh vertices, normals, colors
      Vector3[] verts = _mesh.vertices;
      Vector3[] normals = _mesh.normals;
      Vector4[] tangents = _mesh.tangents;

      Vector2[] uv = _mesh.uv;
      Vector2[] uv2 = _mesh.uv2;
      Vector2[] uv3 = _mesh.uv3;
      Vector2[] uv4 = _mesh.uv4;

      Color[] colors = _mesh.colors;

      BoneWeight[] weights = _mesh.boneWeights;
      //-------------------------

      //Coose new vertices
      List<Vector3> _verts = new List<Vector3>();

      //Coose new triangles
      List<List<int>> _triangles = new List<List<int>>();

      List<Vector2> _uv = new List<Vector2>();
      List<Vector2> _uv2 = new List<Vector2>();
      List<Vector2> _uv3 = new List<Vector2>();
      List<Vector2> _uv4 = new List<Vector2>();

      List<Vector3> _normal = new List<Vector3>();
      List<Vector4> _tangents = new List<Vector4>();
      List<Color> _colors = new List<Color>();

      List<BoneWeight> _weight = new List<BoneWeight>();

      //--

      bool putUV = true;

      bool putUV2 = true;
      bool putUV3 = true;
      bool putUV4 = true;

      bool putNormals = true;
      bool putTangents = true;
      bool putColors = true;

      bool putBones = true;

      // A channel is carried over only when it has exactly one entry per vertex; otherwise the
      // flat mesh omits it entirely rather than guessing values.
      if (_mesh.uv == null || _mesh.uv.Length != _mesh.vertexCount) { putUV = false; }
      if (_mesh.uv2 == null || _mesh.uv2.Length != _mesh.vertexCount) { putUV2 = false; }
      if (_mesh.uv3 == null || _mesh.uv3.Length != _mesh.vertexCount) { putUV3 = false; }
      if (_mesh.uv4 == null || _mesh.uv4.Length != _mesh.vertexCount) { putUV4 = false; }

      if (_mesh.normals == null || _mesh.normals.Length != _mesh.vertexCount) { putNormals = false; }
      if (_mesh.tangents == null || _mesh.tangents.Length != _mesh.vertexCount) { putTangents = false; }
      if (_mesh.colors == null || _mesh.colors.Length != _mesh.vertexCount) { putColors = false; }
      if (_mesh.boneWeights == null || _mesh.boneWeights.Length != _mesh.vertexCount) { putBones = false; }

      //----------------------
      int id = 0;

      //Create new mesh structure in which it coppies each color 3 times, so colors will be applied PER TRIANGLE
      for (int k = 0; k < _mesh.subMeshCount; k++)
      {
        int[] triangles = _mesh.GetTriangles(k);
        _triangles.Add(new List<int>());

        for (int j = 0; j < triangles.Length; j += 3)
        {
          int id1 = triangles[j];
          int id2 = triangles[j + 1];
          int id3 = triangles[j + 2];

          // The counter is never reset between submeshes. Example: if submesh 0 has two triangles,
          // submesh 1 starts at vertex 6.
          _triangles[_triangles.Count - 1].Add(id++);
          _triangles[_triangles.Count - 1].Add(id++);
          _triangles[_triangles.Count - 1].Add(id++);

          _verts.Add(verts[id1]);
          _verts.Add(verts[id2]);
          _verts.Add(verts[id3]);

          if (putUV == true)
          {
            _uv.Add(uv[id1]);
            _uv.Add(uv[id2]);
            _uv.Add(uv[id3]);
          }
          if (putUV2 == true)
          {
            _uv2.Add(uv2[id1]);
            _uv2.Add(uv2[id2]);
            _uv2.Add(uv2[id3]);
          }
          if (putUV3 == true)
          {
            _uv3.Add(uv3[id1]);
            _uv3.Add(uv3[id2]);
            _uv3.Add(uv3[id3]);
          }
          if (putUV4 == true)
          {
            _uv4.Add(uv4[id1]);
            _uv4.Add(uv4[id2]);
            _uv4.Add(uv4[id3]);
          }

          if (putNormals == true)
          {
            // Averaging and normalising the corner normals gives the three flat vertices one
            // shared face normal. Example: (0,1,0), (1,0,0) and (0,0,1) give about
            // (0.577,0.577,0.577). Opposite normals that cancel out give the zero vector.
            Vector3 nor = (normals[id1] + normals[id2] + normals[id3]) / 3;
            nor = nor.normalized;

            _normal.Add(nor);
            _normal.Add(nor);
            _normal.Add(nor);
          }

          if (putTangents == true)
          {
            _tangents.Add(tangents[id1]);
            _tangents.Add(tangents[id2]);
            _tangents.Add(tangents[id3]);
          }

          if (putColors == true)
          {
            _colors.Add(colors[id1]);
            _colors.Add(colors[id2]);
            _colors.Add(colors[id3]);
          }

          if (putBones == true)
          {
            _weight.Add(weights[id1]);
            _weight.Add(weights[id2]);
            _weight.Add(weights[id3]);
          }
        }
      }

      //--------------------
      //Create new mesh

      Mesh _meshNew = new Mesh();
      // The submesh count is set before triangles, and vertices before SetTriangles, for the same
      // reasons as in CopyMeshAsOrigianl.
      _meshNew.subMeshCount = _mesh.subMeshCount;
      _meshNew.hideFlags = HideFlags.HideAndDontSave;

      _meshNew.vertices = _verts.ToArray();
      for (int k = 0; k < _triangles.Count; k++)
      {
        _meshNew.SetTriangles(_triangles[k].ToArray(), k);
      }

      if (putUV == true)
      {
        _meshNew.uv = _uv.ToArray();
      }
      if (putUV2 == true)
      {
        _meshNew.uv2 = _uv2.ToArray();
      }
      if (putUV3 == true)
      {
        _meshNew.uv3 = _uv3.ToArray();
      }
      if (putUV4 == true)
      {
        _meshNew.uv4 = _uv4.ToArray();
      }

      if (putNormals == true)
      {
        _meshNew.normals = _normal.ToArray();
      }
      if (putTangents == true)
      {
        _meshNew.tangents = _tangents.ToArray();
      }
      if (putColors == true)
      {
        _meshNew.colors = _colors.ToArray();
      }

      //Include bone weights if they exist
      if (putBones == true)
      {
        // Bind poses are copied only when per-vertex weights were carried over.
        _meshNew.boneWeights = _weight.ToArray();
        _meshNew.bindposes = _mesh.bindposes;
      }

      return _meshNew;
    }

    /// <summary>
    /// Concatenates the index lists of all submeshes in order and assigns them as a single submesh.
    /// The vertices are unchanged, so only the split between materials is lost. Example: submeshes
    /// with 6 and 9 indices become one list of 15.
    /// </summary>
    static void RemoveSubMeshes(ref Mesh _mesh)
    {


      List<int> allIndices = new List<int>();

      //Combine all indices
      for (int k = 0; k < _mesh.subMeshCount; k++)
      {
        allIndices.AddRange(_mesh.GetTriangles(k));
      }

      _mesh.subMeshCount = 1;
      _mesh.triangles = allIndices.ToArray();
    }
  }
}
