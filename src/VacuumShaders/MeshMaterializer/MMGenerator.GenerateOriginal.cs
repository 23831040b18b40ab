/*
 * Builds a copy of the source mesh and bakes a per-vertex color into it by combining tint, main
 * and second texture samples, lightmap, indirect lighting and ambient occlusion, then optionally
 * folds in normalized displacement strength. Displacement, indirect lighting and ambient occlusion
 * arrays are computed first, the lightmap UV source is resolved, and then every triangle index of
 * every submesh is visited to fill the color array. The colors are converted to linear space when
 * the project uses it and assigned to the mesh, after which submeshes may be merged and channels
 * stripped. All settings come from the class's shared static fields, and `mmLightmap.isEnabled`
 * can be switched off here.
 */
using UnityEngine;

namespace VacuumShaders.MeshMaterializer
{
	public static partial class MMGenerator
	{
		#region Generate - Original
		/// <summary>
		/// Returns the copy made by CopyMeshAsOrigianl. perSubMeshData, tintColors and the texture
		/// ID arrays are indexed by submesh number, so they must hold at least subMeshCount
		/// entries.
		/// </summary>
		private static Mesh GenerateOriginal(ref Mesh _originalMesh)
		{
			//Copy mesh
			Mesh generatedMesh = CopyMeshAsOrigianl(ref _originalMesh);
			generatedMesh.name = CorrectName(_originalMesh.name);
			
			//Init colors
			Color[] generatedMeshColors = new Color[generatedMesh.vertexCount];

			//Indirect lighting
			Color[] generated_IndirectLighting = null;

			//Mesh Ambient Occlusion
			Color[] generated_AmbientOcclusion = null;

			//Mesh Displace
			float[] generatedMeshDisplaceArray = null; float generatedMeshDisplaceArrayMaxValue = 0;
			// Runs before the color pass because the per-vertex displace values and their maximum
			// are needed later to normalize strength in the displacement channel step.
			if (mmMeshDisplace.isEnabled)
			{
				GenerateDisplace(generatedMesh, ref generatedMeshDisplaceArray, ref generatedMeshDisplaceArrayMaxValue);
			}


			//Generate Indirect Lighting
			if (mmIndirectLighting.isEnabled)
			{
				bool normalsCorrected = false;
				// Indirect lighting needs one normal per vertex, so normals are recalculated when
				// they are missing or their count does not match the vertex count.
				if (generatedMesh.normals == null || generatedMesh.normals.Length != generatedMesh.vertices.Length)
				{
					normalsCorrected = true;
					generatedMesh.RecalculateNormals();
				}

				generated_IndirectLighting = GenerateIndirectLighting(generatedMesh.vertices, generatedMesh.normals, renderer.transform, mmIndirectLighting);

				if (normalsCorrected)
				{
					// Clears normals that were only recalculated for the lighting pass, so the
					// output does not gain a normal channel the source lacked.
					generatedMesh.normals = null;
				}
			}

			//Generate Mesh Ambient Occlusion
			if (mmAmbientOcclusion.isEnabled)
			{
				generated_AmbientOcclusion = GenerateMeshAmbientOcclusion(generatedMesh, renderer.transform, mmAmbientOcclusion);
			}

			//Collect mesh data
			Vector2[] 	generatedMeshUV  = generatedMesh.uv;
			// If lightmapping is on and uv2 is missing or the wrong length, uv is used in its
			// place when readLightmapUsingUV1 is set and uv is valid. Otherwise lightmapping is
			// turned off on the shared settings object, which persists after this call.
			Vector2[] 	generatedMeshUV2 = generatedMesh.uv2;
			Color[]		generatedMeshVC  = generatedMesh.colors;


			//////////////////////
			//Correct data
			if (mmLightmap.isEnabled)
			{
				//Lightmap UV2 correction
				if (generatedMesh.uv2 == null || generatedMesh.uv2.Length != generatedMesh.vertexCount)
				{
					//We dont't have uv2
					if (mmLightmap.readLightmapUsingUV1)
					{
						//But we can read uv1
						if (generatedMesh.uv == null || generatedMesh.uv.Length != generatedMesh.vertexCount)
						{
							//We cant read uv so disable Lightmapping at all!
							mmLightmap.isEnabled = false;
						}
						else
						{
							//We can read uv and use it as uv2
							generatedMeshUV2 = generatedMesh.uv; //Copy UV data
						}
					}
					else //We shouldn't read uv1
					{
						//We don't have UV2, and we can't read uv1
						mmLightmap.isEnabled = false;
					}
				}
			}

			///////////////
			//Generate actual data
			for (int i = 0; i < generatedMesh.subMeshCount; i++)
			{
				// Iterates triangle indices rather than vertices. A vertex used by several
				// triangles or submeshes is recomputed and overwritten each time, so the last
				// submesh to reference it wins. A vertex referenced by no triangle keeps the
				// array's default of all zeros.
				int[] subMeshIndexes = generatedMesh.GetTriangles(i);
				
				for (int j = 0; j < subMeshIndexes.Length; j++)
				{

					//Data on this submesh isn't present
					if (perSubMeshData[i].tintColor == false && perSubMeshData[i].mainTexture == false && mmMeshMainTexture.includeVertexColor == false &&
						!(perSubMeshData[i].displace == true && (mmMeshDisplace.saveType == MMData_MeshDisplace.SAVE_TYPE.DisplaceVertexAndSaveToColor || mmMeshDisplace.saveType == MMData_MeshDisplace.SAVE_TYPE.SaveToColor)) &&
						mmAmbientOcclusion.isEnabled == false && mmIndirectLighting.isEnabled == false && mmLightmap.isEnabled == false)
					{
						//Just save some time and fill color with default values
						generatedMeshColors[subMeshIndexes[j]] = mmSurfaceInfo.defaultColor;
						// Fast path: when no color source applies to this submesh, the vertex gets
						// defaultColor and every sampling step is skipped.
						continue;
					}

					// White is the neutral value for multiplication, so any factor whose feature
					// is off passes through GetShaderColor without effect.
					Color meshMainColor = Color.white;
					Color meshAmbientOcclusion = Color.white;
					Color meshIndirectLighting = Color.white;
					Color meshLightmap = Color.white;






					//SIMPLE MAIN TEXTURE
					if (mmMeshMainTexture.isEnabled)
					{
						//Vertex color					
						if(mmMeshMainTexture.includeVertexColor)
						{
							Color vertexColorAlpha = generatedMeshVC[subMeshIndexes[j]];
							// Forces alpha to 1 so vertex color tints only RGB; for example
							// (0.5,1,1,0.2) multiplies as (0.5,1,1,1). Alpha is decided later by
							// the alpha switch.
							vertexColorAlpha.a = 1f;
							meshMainColor *= vertexColorAlpha;
						}


						//Tint color
						if(string.IsNullOrEmpty(mmMeshMainTexture.colorName) == false && perSubMeshData[i].tintColor)
						{
							meshMainColor *= tintColors[i];
						}
						
						//Main texture
						
						if(perSubMeshData[i].mainTexture)
						{
							//Get texture pixel
							Vector2 texturePixelUV = Vector2.Scale(mainTextures_Scale[mainTexturesIDs[i]], generatedMeshUV[subMeshIndexes[j]]) + mainTextures_Offset[mainTexturesIDs[i]];
							// UV is scale times mesh uv plus offset; with scale (2,2), uv
							// (0.3,0.4) and offset (0.1,0) the sample point is (0.7,0.8).
							Color texturePixel = mainTextures[mainTexturesIDs[i]].GetPixelBilinear(texturePixelUV.x, texturePixelUV.y);
							
							// The alpha is saved before blending because the Add, Multiply and
							// Detail modes also change texturePixel.a.
							float texturePixelAlpha = texturePixel.a; //Remember alpha (needed for few blending modes!)
							
							Color texturePixel2 = Color.clear;
							float texturePixel2Alpha = 0f;
							
							//Calculate Main Texture - Second Texture
							if(string.IsNullOrEmpty(mmMeshMainTexture.texture_2_Name) == false && perSubMeshData[i].secondTexture)
							{
								//Get data
								Vector2 texturePixelUV2 = Vector2.Scale(secondTextures_Scale[secondTexturesIDs[i]], generatedMeshUV[subMeshIndexes[j]]) + secondTextures_Offset[secondTexturesIDs[i]];
								texturePixel2 = secondTextures[secondTexturesIDs[i]].GetPixelBilinear(texturePixelUV2.x, texturePixelUV2.y);
								
								texturePixel2Alpha = texturePixel2.a; //Remember alpha (needed for few blending modes!)
								
								
								//Blending modes
								switch (mmMeshMainTexture.texture_2_blendType)
								{
									case MMData_MeshTextureAndColor.BLEND_TYPE.Add:
										// Add does not clamp here, so channels can exceed 1.
										texturePixel += texturePixel2; break;
										
									case MMData_MeshTextureAndColor.BLEND_TYPE.Multiply:
										texturePixel *= texturePixel2; break;
										
									// Decal lerps toward the second texture by that texture's
									// alpha, which gives the same result as SecondTextureAlpha.
									case MMData_MeshTextureAndColor.BLEND_TYPE.Decal: texturePixel = Color.Lerp(texturePixel, texturePixel2, texturePixel2.a); break;
										
									// The factor of 2 makes a 0.5 grey in the second texture leave
									// the main color unchanged; for example, 0.6 × 0.5 × 2 = 0.6.
									case MMData_MeshTextureAndColor.BLEND_TYPE.Detail: texturePixel = texturePixel * texturePixel2 * 2f; break;
										
									// When the main alpha is 1, the main texel is kept; when it is
									// 0, the second texel is used. The Invert variant swaps these
									// ends.
									case MMData_MeshTextureAndColor.BLEND_TYPE.MainTextureAlpha: texturePixel = Color.Lerp(texturePixel2, texturePixel, texturePixelAlpha); break;
									case MMData_MeshTextureAndColor.BLEND_TYPE.MainTextureAlphaInvert: texturePixel = Color.Lerp(texturePixel, texturePixel2, texturePixelAlpha); break;
										
									case MMData_MeshTextureAndColor.BLEND_TYPE.SecondTextureAlpha: texturePixel = Color.Lerp(texturePixel, texturePixel2, texturePixel2Alpha); break;
									case MMData_MeshTextureAndColor.BLEND_TYPE.SecondTextureAlphaInvert:texturePixel = Color.Lerp(texturePixel2, texturePixel, texturePixel2Alpha); break;
										
									case MMData_MeshTextureAndColor.BLEND_TYPE.VertexColorAlpha: texturePixel = Color.Lerp(texturePixel, texturePixel2, generatedMeshVC[subMeshIndexes[j]].a); break;
									case MMData_MeshTextureAndColor.BLEND_TYPE.VertexColorAlphaInvert: texturePixel = Color.Lerp(texturePixel2, texturePixel, generatedMeshVC[subMeshIndexes[j]].a); break;
								}
							}
							
							//Blending done; Check alpha;
							switch (mmMeshMainTexture.alpha)
							{
								// This switch replaces whatever alpha the blending produced.
								case MMData_MeshTextureAndColor.ALPHA.One: texturePixel.a = 1f; break;
								
								case MMData_MeshTextureAndColor.ALPHA.Zero: texturePixel.a = 0f; break;
								
								case MMData_MeshTextureAndColor.ALPHA.MainTextureAlpha: texturePixel.a = texturePixelAlpha; break;
								case MMData_MeshTextureAndColor.ALPHA.MainTextureAlphaInvert: texturePixel.a = 1f - texturePixelAlpha; break;
								
								// Second-texture alpha modes fall back to 0 when no second texture
								// is sampled for this submesh.
								case MMData_MeshTextureAndColor.ALPHA.SeconTextureAlpha: texturePixel.a = string.IsNullOrEmpty(mmMeshMainTexture.texture_2_Name) == false && perSubMeshData[i].secondTexture ? texturePixel2Alpha : 0f; break;
								case MMData_MeshTextureAndColor.ALPHA.SeconTextureAlphaInvert: texturePixel.a = string.IsNullOrEmpty(mmMeshMainTexture.texture_2_Name) == false && perSubMeshData[i].secondTexture ? 1f - texturePixel2Alpha : 0f; break;
								
								case MMData_MeshTextureAndColor.ALPHA.BlendAdd: texturePixel.a = texturePixel.a + (string.IsNullOrEmpty(mmMeshMainTexture.texture_2_Name) == false && perSubMeshData[i].secondTexture ? texturePixel2Alpha : 0f); break;
								// The fallback is 1 here, so the main alpha is kept when there is
								// no second texture.
								case MMData_MeshTextureAndColor.ALPHA.BlendMultiply: texturePixel.a = texturePixel.a * (string.IsNullOrEmpty(mmMeshMainTexture.texture_2_Name) == false && perSubMeshData[i].secondTexture ? texturePixel2Alpha : 1f); break;
								
								// With main alpha 0.2 and second alpha 0.5 the result is
								// Lerp(0.2,0.5,0.5) = 0.35. When no second texture is used, the
								// blended alpha is left unchanged.
								case MMData_MeshTextureAndColor.ALPHA.BlendDecal: if(string.IsNullOrEmpty(mmMeshMainTexture.texture_2_Name) == false && perSubMeshData[i].secondTexture)										{texturePixel.a = Mathf.Lerp(texturePixelAlpha, texturePixel2Alpha, texturePixel2Alpha);} break;
									
									
								case MMData_MeshTextureAndColor.ALPHA.VertexAlpha: texturePixel.a = generatedMeshVC[subMeshIndexes[j]].a; break;
								case MMData_MeshTextureAndColor.ALPHA.VertexAlphaInvert: texturePixel.a = 1f - generatedMeshVC[subMeshIndexes[j]].a; break;
							}
							
							
							//Blending Done: Blend color
							meshMainColor *= texturePixel;
						}
						

					}

					
					//LIGHTMAP
					if (mmLightmap.isEnabled)
					{
						//Calculate encoded Lightmap
						Color encodedColor = lightMapTexture.GetPixelBilinear(generatedMeshUV2[subMeshIndexes[j]].x * lightMapTextureOffset.x + lightMapTextureOffset.z, generatedMeshUV2[subMeshIndexes[j]].y * lightMapTextureOffset.y + lightMapTextureOffset.w);
						
						//Set data
						meshLightmap = DecodeLightmap(encodedColor);
					}






					
					//CUSTOM SHADERS: INDIRECT LIGHTING
					if (mmIndirectLighting.isEnabled)
					{
						// The indirect lighting array is indexed by vertex, matching the mesh's
						// vertex order.
						meshIndirectLighting = generated_IndirectLighting[subMeshIndexes[j]];
					}
					
					//CUSTOM SHADERS: MESH AMBIENT OCCLUSION
					if (mmAmbientOcclusion.isEnabled)
					{
						meshAmbientOcclusion = generated_AmbientOcclusion[subMeshIndexes[j]];
					}

					
					//TOTAL - COLOR
					generatedMeshColors[subMeshIndexes[j]] = GetShaderColor
					(
						ref meshMainColor, 
						ref meshLightmap, 
						ref meshIndirectLighting, 
						ref meshAmbientOcclusion
					);
				}
			}



			//Displacement channel
			if (mmMeshDisplace.isEnabled)
			{
				// Displacement is written into colors only for the two save types that include
				// color output.
				if (mmMeshDisplace.saveType == MMData_MeshDisplace.SAVE_TYPE.SaveToColor || mmMeshDisplace.saveType == MMData_MeshDisplace.SAVE_TYPE.DisplaceVertexAndSaveToColor)
				{
					//Save conditions; Do it in submesh loop
					int[] displaceSavedVertexIndex = new int[generatedMesh.vertexCount];

					for (int i = 0; i < generatedMesh.subMeshCount; i++)
					{
						int[] subMeshIndexes = generatedMesh.GetTriangles(i);

						// Only submeshes flagged for displacement contribute; the vertices of
						// other submeshes keep their computed color.
						if (perSubMeshData[i].displace)
						{
							for (int j = 0; j < subMeshIndexes.Length; j++)
							{
								int         vertexIndex = subMeshIndexes[j];

								//If vertex was not saved yet, use it
								if (displaceSavedVertexIndex[vertexIndex] == 0)
								{
									//Read data
									float displaceVertexStrength = generatedMeshDisplaceArray[vertexIndex] / generatedMeshDisplaceArrayMaxValue;
					
									//Save into rgb
									if (mmMeshDisplace.saveChannel == MMData_MeshDisplace.SAVE_CHANNEL.RGB)
									{
										// Multiplies rather than replaces, so the strength scales
										// the color already baked above.
										generatedMeshColors[vertexIndex] *= new Color(displaceVertexStrength, displaceVertexStrength, displaceVertexStrength, 1f);
									}
									//Save into alpha
									else
									{
										generatedMeshColors[vertexIndex] *= new Color(1f, 1f, 1f, displaceVertexStrength);
									}

									// Marks the vertex so that a vertex shared by several
									// triangles is not multiplied again, which would compound the
									// strength.
									displaceSavedVertexIndex[vertexIndex] = 1;
								}
							}
						}
					}
				}
			}
			




			
			//Update colors in mesh
			if (QualitySettings.activeColorSpace == ColorSpace.Linear)
			{
				//Linear
				for (int i = 0; i < generatedMeshColors.Length; i++)
				{
					// Color.linear converts from gamma to linear space, applied only when the
					// project's active color space is Linear.
					generatedMeshColors[i] = generatedMeshColors[i].linear;
				}
			}
			// Colors are assigned before the submesh merge and optimize steps, which can still
			// change or drop them.
			generatedMesh.colors = generatedMeshColors;



				
			//Correct sub meshes
			if (mmSurfaceInfo.forceOneSubMaterial && generatedMesh.subMeshCount > 1)
			{
				// Merges all submeshes into one only when a single material is forced and there is
				// more than one submesh.
				RemoveSubMeshes(ref generatedMesh);
			}
			

			//Optimize
			if (mmOptimize != null && mmOptimize.isEnabled)
			{
				if (mmOptimize.saveUV == false)
				{
					generatedMesh.uv = null;
				}
				
				if (mmOptimize.saveUV2 == false)
				{
					generatedMesh.uv2 = null;
				}
				
				if (mmOptimize.saveNormal == false)
				{
					generatedMesh.normals = null;
				}
				
				if (mmOptimize.saveTangent == false)
				{
					generatedMesh.tangents = null;
				}
				
				if (mmOptimize.saveColor == false)
				{
					// Setting saveColor to false discards the colors just baked.
					generatedMesh.colors = null;
				}
				
				if (mmOptimize.saveSkin == false)
				{
					// Skinning data is dropped as a pair: both bind poses and bone weights.
					generatedMesh.bindposes = null;
					generatedMesh.boneWeights = null;
				}
			}


			//Cleanup
			Cleanup();



			//Save mesh!
			return generatedMesh;
		}


		#endregion
	}
}
