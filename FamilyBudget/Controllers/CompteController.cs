/*
 * Handles registration, sign-in and sign-out, and owns the session keys the other controllers
 * test. Register stores the user with a hashed password, then creates four zero-balance accounts
 * for them. Login finds the user by email, accepts either a hashed or a plain stored password and
 * rehashes the plain one, then writes "IdUtilisateur" and "UserName" to the session. Logout
 * removes both keys. Each POST opens and disposes its own ApplicationDbContext instead of holding
 * one in a field.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http; // Nécessaire pour la gestion des sessions
using Microsoft.AspNetCore.Identity;
using System;
using FamilyBudget.Data;
using FamilyBudget.Models;
using FamilyBudget.ViewModels;
using System.Linq;

namespace FamilyBudget.Controllers
{
    public class CompteController : Controller
    {
        // Action pour afficher la vue partielle de connexion
        public PartialViewResult LoginPartial()
        {
            return PartialView("LoginPartial");
        }

        public IActionResult Register()
        {
            return View();
        }

        public IActionResult Login()
        {
            return View();
        }


        // POST: Register
        [HttpPost]
        public IActionResult Register(RegisterViewModel model)
        {
            if (ModelState.IsValid)
            {
                using (var context = new ApplicationDbContext())
                {
                    // Créer un utilisateur
                    var utilisateur = new Utilisateur
                    {
                        Nom = model.Nom,
                        Prenom = model.Prenom,
                        DateDeNaissance = model.DateDeNaissance,
                        Email = model.Email,
                        MotPasse = new PasswordHasher<Utilisateur>().HashPassword(null, model.MotPasse) // haché et salé
                    };

                    // Ajouter l'utilisateur
                    context.Utilisateurs.Add(utilisateur);
                    // This first save must come before the accounts are built: it fills
                    // utilisateur.IdUtilisateur with the generated key that the four Compte rows
                    // reference.
                    context.SaveChanges();

                    // Ajouter des comptes par défaut pour l'utilisateur
                    var comptes = new[]
                    {
                        new Compte { IdUtilisateur = utilisateur.IdUtilisateur, Type = "Cash", Solde = 0 },
                        new Compte { IdUtilisateur = utilisateur.IdUtilisateur, Type = "Visa", Solde = 0 },
                        new Compte { IdUtilisateur = utilisateur.IdUtilisateur, Type = "Banque", Solde = 0 },
                        new Compte { IdUtilisateur = utilisateur.IdUtilisateur, Type = "Epargne", Solde = 0 }
                    };

                    // Every new user starts with Cash, Visa, Banque and Epargne accounts at a
                    // balance of 0.
                    context.Comptes.AddRange(comptes);
                    context.SaveChanges();
                }

                return RedirectToAction("Login");
            }

            return View(model);
        }

        // POST: Login
        [HttpPost]
        public IActionResult Login(LoginViewModel model)
        {
            if (ModelState.IsValid)
            {
                using (var context = new ApplicationDbContext())
                {
                    // Vérifier les identifiants : le mot de passe contre son hachage, ou tel quel s'il date
                    // de l'ancienne colonne char(32), d'avant le hachage
                    var hacheur = new PasswordHasher<Utilisateur>();
                    // The email filter runs in SQL; AsEnumerable then moves the password test into
                    // memory, since hash verification cannot be turned into a query. Any result
                    // other than Failed counts as a match, including SuccessRehashNeeded. When
                    // several rows share the email, the first one that matches wins.
                    var utilisateur = context.Utilisateurs.Where(u => u.Email == model.Email).AsEnumerable().FirstOrDefault(u =>
                        u.MotPasse.Length > 32
                            ? hacheur.VerifyHashedPassword(u, u.MotPasse, model.MotPasse) != PasswordVerificationResult.Failed
                            : u.MotPasse.TrimEnd() == model.MotPasse);

                    if (utilisateur != null)
                    {
                        // Un mot de passe encore en clair est haché à sa première connexion
                        if (utilisateur.MotPasse.Length <= 32)
                        {
                            // A rehashed value is longer than 32 characters, so the next login
                            // takes the hash branch.
                            utilisateur.MotPasse = hacheur.HashPassword(utilisateur, model.MotPasse);
                            context.SaveChanges();
                        }
                        // Connexion réussie
                        HttpContext.Session.SetString("IdUtilisateur", utilisateur.IdUtilisateur.ToString());
                        HttpContext.Session.SetString("UserName", utilisateur.Nom); // Pour afficher le nom utilisateur

                        // Redirection vers la page d'accueil
                        return RedirectToAction("Acceuil", "Acceuil");
                    }
                    else
                    {
                        // Identifiants incorrects
                        ViewBag.Erreur = "1";
                        ViewBag.Message = "Email ou mot de passe incorrect.";
                        return View(model);
                    }
                }
            }

            // Si le modèle est invalide
            ViewBag.Erreur = "1";
            // A wrong password and an invalid form get the same message, so the view cannot tell
            // them apart.
            ViewBag.Message = "Email ou mot de passe incorrect.";
            return View(model);
        }

        // Action pour déconnexion
        public IActionResult Logout()
        {
            // Only these two keys are removed; any other session data stays.
            HttpContext.Session.Remove("IdUtilisateur");
            HttpContext.Session.Remove("UserName");
            return RedirectToAction("Login");
        }
    }
}
