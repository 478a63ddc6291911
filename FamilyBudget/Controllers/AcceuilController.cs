/*
 * Serves the signed-in user's home, stats, recap, timeline and search pages, plus two JSON feeds
 * of expense totals. Each guarded action first checks the session key "IdUtilisateur", which
 * CompteController.Login writes, and sends visitors without it to Compte/Login. It then parses
 * that key to an int and uses it to keep every query to the user's own accounts and expenses. All
 * actions share one ApplicationDbContext field, which Dispose releases.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using FamilyBudget.Models;
using FamilyBudget.Data;
using FamilyBudget.DTOs;

namespace FamilyBudget.Controllers
{
    public class AcceuilController : Controller
    {
        /// <summary>
        /// One context per controller instance, shared by every query an action runs.
        /// </summary>
        private readonly ApplicationDbContext _context = new ApplicationDbContext();

        // Action principale de la page d'accueil
        public IActionResult Acceuil()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login","Compte");
            }
            return View();
        }

        public IActionResult Stats()
        {
            return View();
        }

        // Action pour obtenir les dépenses par compte
        public async Task<IActionResult> GetDepensesParCompte()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            // Login stores this value from an int, so the parse is expected to succeed; a
            // non-numeric session value would throw here.
            var idUtilisateur = int.Parse(HttpContext.Session.GetString("IdUtilisateur"));
            // Each account of the user becomes one DTO, and its total comes from a correlated
            // subquery on IdCompte. The nullable cast lets Sum return null for an account with no
            // expenses, and ?? turns that into 0. For example, a fresh "Visa" account yields
            // TypeCompte "Visa", TotalDepenses 0.
            var depensesParCompte = await _context.Comptes
                .Where(c => c.IdUtilisateur == idUtilisateur)
                .Select(c => new DepenseCompteDTO
                {
                    TypeCompte = c.Type,
                    TotalDepenses = _context.Depenses
                        .Where(d => d.IdCompte == c.IdCompte)
                        .Sum(d => (decimal?)d.Montant) ?? 0
                })
                .ToListAsync();

            return Json(depensesParCompte);
        }

        // Action principale de la récapitulation
        public async Task<IActionResult> recap()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            var idUtilisateur = int.Parse(HttpContext.Session.GetString("IdUtilisateur"));
            // The per-account shape matches GetDepensesParCompte plus the stored Solde. It is an
            // anonymous type, so the view must read it back from ViewData untyped.
            var recapData = await _context.Comptes
                .Where(c => c.IdUtilisateur == idUtilisateur)
                .Select(c => new
                {
                    TypeCompte = c.Type,
                    Solde = c.Solde,
                    TotalDepenses = _context.Depenses
                        .Where(d => d.IdCompte == c.IdCompte)
                        .Sum(d => d.Montant)
                })
                .ToListAsync();

            ViewData["RecapData"] = recapData;

            return View();
        }

        // Action pour obtenir les dépenses par mois
        public async Task<IActionResult> GetDepensesParMois()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            var idUtilisateur = int.Parse(HttpContext.Session.GetString("IdUtilisateur"));
            // Expenses are grouped by calendar year and month, so March of two different years
            // forms two groups. The label keeps only the month name in the current culture, so
            // both groups show the same name. There is no OrderBy, so the order of the months is
            // left to the database.
            var depensesParMois = await _context.Depenses
                .Where(d => d.IdUtilisateur == idUtilisateur)
                .GroupBy(d => new
                {
                    d.DateDepense.Year,
                    d.DateDepense.Month
                })
                .Select(g => new DepenseMoisDTO
                {
                    Mois = new DateTime(g.Key.Year, g.Key.Month, 1).ToString("MMMM"),
                    Montant = g.Sum(d => d.Montant)
                })
                .ToListAsync();

            return Json(depensesParMois);
        }

        // Action principale de la timeline
        public async Task<IActionResult> Timeline()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            var comptes = await _context.Comptes
                .Where(c => c.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")))
                .ToListAsync();

            ViewData["Comptes"] = comptes;

            return View();
        }

        // Action pour rechercher des dépenses par compte
        public async Task<IActionResult> Search(string searchQuery)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            var comptes = await _context.Comptes
                .Where(c => c.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")))
                .ToListAsync();

            // A null or empty query returns the full view; otherwise only the partial with the
            // matches is returned, so a caller must handle either.
            if (string.IsNullOrEmpty(searchQuery))
            {
                return View(comptes); // Renvoie les comptes si aucune recherche
            }

            // Filtre les comptes en fonction de la recherche
            var filteredComptes = comptes
                .Where(c => c.Type.Contains(searchQuery))
                .ToList();

            return PartialView("_SearchResults", filteredComptes);
        }

        // Libère le contexte à la fin de la requête
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _context.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
