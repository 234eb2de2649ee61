/*
 * Menu type for the credits screen, adding nothing to the generic Menu base.
 */
using UnityEngine;

public class CreditsScreen : Menu<CreditsScreen> 
{
        
}
